/*
 * Pairs an entity with the collection it belongs to, so that it can later be added back to or
 * removed from that collection through ITrackedObject.
 */
using System.Collections.Generic;
using DRANEREL.Infrastructure.Entity;

namespace LatNavNet.Custom.Classes
{
    public class TrackedObject<T> : ITrackedObject where T : IEntityState
    {
        private readonly ICollection<T> _sourceCollection;

        public IEntityState DataObject { get; }

        public void AddToSourceCollection()
        {
            // The cast back to T holds because the constructor only accepts a T.
            _sourceCollection.Add((T)DataObject);
        }

        public void RemoveFromSourceCollection()
        {
            _sourceCollection.Remove((T)DataObject);
        }

        public TrackedObject(T dataObject, ICollection<T> source)
        {
            DataObject = dataObject;
            _sourceCollection = source;
        }
    }
}
