namespace DRANEREL.Application.Gamma.Adjustor
{
	/// <summary>
	/// Each gamma adjustor checks IsValid first and gives ValidationMessage when it is false.
	/// </summary>
	public interface IAdjustor
	{
		/// <summary>
		/// Performs logic for the adjustor represented by this interface
		/// </summary>
		void Adjust();

		/// <summary>
		/// Determines if this adjustor is valid for the WELL (not just the lateral) represented in its properties and the data in the context and database
		/// </summary>
		bool IsValid { get; }

		/// <summary>
		/// If IsValid = false, provides context sensitive information as to why the adjustor is not valid
		/// </summary>
		string ValidationMessage { get; }
	}
}
