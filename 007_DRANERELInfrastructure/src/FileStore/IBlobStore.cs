using System.IO;

namespace DRANEREL.Infrastructure.FileStore
{
    public interface IBlobStore
    {
        IBlobHandle AddBlobToStore(BlobIdentifier blobIdentifier, Stream data);
        IBlobHandle AddBlobToStore(BlobIdentifier blobIdentifier, byte[] data);

        /// <summary>
        /// Null when the store holds no such blob.
        /// </summary>
        IBlobHandle GetBlobHandle(BlobIdentifier blobIdentifier);

        bool GetBlobExists(BlobIdentifier blobIdentifier);
        void DeleteBlob(BlobIdentifier blobIdentifier);

        /// <summary>
        /// Deletes every blob whose path starts with the prefix, e.g. "lateral/{id}".
        /// </summary>
        void DeleteBlobs(string prefix);

        void CopyBlob(BlobIdentifier source, BlobIdentifier destination);
    }
}
