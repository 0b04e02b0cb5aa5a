using System.Data;

namespace DRANEREL.Application
{
	/// <summary>
	/// This class provisions access to the MemoryManager singleton from the Application operator
	/// </summary>
	public interface IMemoryManager
	{
		DataTable CurveDataTable { get; }
		void WaitForPersist();
	}    
}
