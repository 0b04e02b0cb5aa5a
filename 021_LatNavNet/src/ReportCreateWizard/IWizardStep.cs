/*
 * A report wizard step supplies its UserControl, hooks for showing and leaving it, checks for
 * moving back or next, and a skip flag.
 */
using System.Windows.Forms;

namespace LatNavNet.ReportCreateWizard
{

    public delegate void UpdateButtons();

    public interface IWizardStep
    {
        UserControl UserControl { get; }
        void OnMoveNext();
        void OnMoveBack();
        void OnShow();
        bool CanMoveBack();
        bool CanMoveNext();
        bool ShouldSkip { get; }
        void OnAfterShow();
    }
}
