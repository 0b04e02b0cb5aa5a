/*
 * Wraps an IEntityState data object and lets it add itself to, or remove itself from, its source
 * collection.
 */
using DRANEREL.Infrastructure.Entity;

namespace LatNavNet.Custom.Classes
{
    public interface ITrackedObject
    {
        IEntityState DataObject { get; }
        void AddToSourceCollection();
        void RemoveFromSourceCollection();
    }
}
