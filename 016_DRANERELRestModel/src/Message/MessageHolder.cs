/*
 * Wraps a single string so it can be sent as an object with one Message property.
 */
namespace DRANEREL.Rest.Model.Message { 
public class MessageHolder
{
	public string Message{ get; set; }
}
}
