/*
 * Priority levels stored as short, numbered from 1 rather than 0.
 */
namespace DRANEREL.Messaging.Entity
{
    public enum MessagePriority : short
    {
        Normal = 1,
        High = 2,
        Low = 3
    }
}
