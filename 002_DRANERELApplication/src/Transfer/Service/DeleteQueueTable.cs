namespace DRANEREL.Application.Transfer.Service
{
	/// <summary>
	/// The tables a delete queue entry can name in addition to its item type (see
	/// DeleteQueueClientService.AddItemToDeleteQueue).
	/// </summary>
	public enum DeleteQueueTable
	{
		ColorUserSettings
	}
}
