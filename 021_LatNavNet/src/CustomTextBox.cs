/*
 * A text box that intercepts paste messages so subscribers can cancel a text paste or replace the
 * text before the control inserts it.
 */
using System;
using System.Windows.Forms;

namespace LatNavNet
{
    public sealed class CustomTextBox : TextBox
    {
        private const int WM_PASTE = 0x0302;

        public event EventHandler<ClipboardEventArgs> Pasted;

        /// <summary>
        /// Raises Pasted and returns the args so WndProc can read any Cancel or Value a handler
        /// set.
        /// </summary>
        private ClipboardEventArgs OnPasting(string value)
        {
            EventHandler<ClipboardEventArgs> handler = Pasted;
            var args = new ClipboardEventArgs(Clipboard.GetText(), value);
            if (handler != null) handler(this, args);
            return args;
        }

        protected override void WndProc(ref Message m)
        {
            if( m.Msg == WM_PASTE )
            {
                if( Clipboard.ContainsText() )
                {
                    string value = Clipboard.GetText();
                    var args = OnPasting( value );
                    // Returning without calling base.WndProc swallows the message, so nothing is
                    // inserted.
                    if( args.Cancel ) return;
                    // A changed Value is written back to the clipboard before the base handler
                    // runs, so the control pastes the new text and the clipboard keeps it
                    // afterwards.
                    if(!args.Value.Equals(value,StringComparison.CurrentCulture))
                        Clipboard.SetText( args.Value, TextDataFormat.Text );

                }
            }

            // Other messages, pastes without text and pastes that are not cancelled all reach the
            // default handling.
            base.WndProc( ref m );
        }
    }
}
