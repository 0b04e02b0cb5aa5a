/*
 * Carries a clipboard string and a separate value to event handlers, which may cancel through the
 * inherited Cancel flag.
 */
using System.ComponentModel;

namespace LatNavNet
{
    public class ClipboardEventArgs : CancelEventArgs
    {
        private string ClipboardText { get; set; }
        /// <summary>
        /// Handlers can only read this; the constructor sets it.
        /// </summary>
        public string Value { get; private set; }

        public ClipboardEventArgs(string clipboardText, string value)
        {
            ClipboardText = clipboardText;
            Value = value;
        }
    }
}
