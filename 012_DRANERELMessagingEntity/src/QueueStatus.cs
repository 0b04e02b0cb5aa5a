/*
 * Delivery states of a queue row, stored as int; 0 is unnamed.
 */
namespace DRANEREL.Messaging.Entity
{
    public enum QueueStatus : int
    {
        NotSent = 1,
        Sent = 2,
        UnsuccessfullySent = 3,
        Cancelled = 4,
        Queued = 5
    }
}
