/*
 * Folder of a message, inbox or sent items, stored as short.
 */
namespace DRANEREL.Messaging.Entity
{
    public enum MessageType : short
    {
        Inbox = 1,
        SentItems = 2
    }
}
