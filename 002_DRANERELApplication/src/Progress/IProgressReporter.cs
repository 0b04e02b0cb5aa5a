namespace DRANEREL.Application.Progress
{
    /// <summary>
    /// Provides methods to get info about progress to the REST API caller. API's that implement
    /// this need to set up the progress ID for the REST API caller to use to get information. They
    /// then need to set up/tear down the progress methods at the appropriate places in their code.
    /// See comments in the ProgressInfoManager for more information.
    /// </summary>
    public interface IProgressReporter
	{
		void ReportProgress(int progress);
		void SetMinMax(int min, int max);
		void Show();
		void Hide();
		void IncrementProgress();
		void ReportComplete();
	}
}
