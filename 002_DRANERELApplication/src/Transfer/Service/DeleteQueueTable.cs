namespace DRANEREL.Application.Transfer.Service
{
	/// <summary>
	/// A minimal list of the tables that we actually need to check for LOG-1911. See
	/// the Eval methods in the IDGetter that make use of these. The list may
	/// grow...
	/// </summary>
	public enum DeleteQueueTable
	{
		ColorUserSettings
	}
}
