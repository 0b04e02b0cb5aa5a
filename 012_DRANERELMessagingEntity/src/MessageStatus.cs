/*
 * Read state of a message, stored as short and numbered from 1.
 */
namespace DRANEREL.Messaging.Entity
{
    public enum MessageStatus : short
    {
        Unread=1,
        Read=2
    }
}
