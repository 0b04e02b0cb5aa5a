namespace LatNavNet
{
    using System.Windows.Forms;
    using DRANEREL.Application.Progress;

    /// <summary>
    /// Concrete implementation of on progress status report.
    /// </summary>
    public class ProgressReporter : IProgressReporter
    {
        private readonly ToolStripProgressBar _progressBar;

        /// <summary>
        /// Construct a reporter instance for the specified progress bar.
        /// </summary>
        /// <param name="progressBar"></param>
        public ProgressReporter(ToolStripProgressBar progressBar)
        {
            _progressBar = progressBar;
        }

        /// <inheritdoc />
        public void ReportProgress(int progress)
        {
            // Value must lie within Minimum..Maximum, or the bar throws. IncrementProgress past
            // Maximum is not clamped here.
            _progressBar.Value = progress;
            // Pumps pending messages so the bar repaints while a long task runs on the UI thread.
            // Other queued input is also handled at this point.
            Application.DoEvents();
        }

        /// <inheritdoc />
        public void SetMinMax(int min, int max)
        {
            _progressBar.Minimum = min;
            _progressBar.Maximum = max;
        }

        /// <inheritdoc />
        public void Show()
        {
            _progressBar.Visible = true;
            // Resetting to 0 needs Minimum to be 0 or less.
            _progressBar.Value = 0;
        }

        /// <inheritdoc />
        public void Hide()
        {
            _progressBar.Visible = false;
        }

        /// <inheritdoc />
        public void IncrementProgress()
        {
            ReportProgress(_progressBar.Value + 1);
        }

        /// <inheritdoc />
        public void ReportComplete()
        {
            ReportProgress(_progressBar.Maximum);
        }
    }
}
