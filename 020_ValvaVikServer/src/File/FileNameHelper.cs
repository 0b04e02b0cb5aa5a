using System;
using System.IO;
using System.Linq;

namespace DRANEREL.Infrastructure.File
{
    /// <summary>
    /// Makes file names that are safe to write: unique blob keys and names free of characters
    /// that Windows refuses.
    /// </summary>
    public class FileNameHelper
    {
        // Windows' set as well as this platform's, so a name accepted here is valid on both.
        private static readonly char[] InvalidChars = Path.GetInvalidFileNameChars().Union("\"<>|:*?\\/").ToArray();

        /// <summary>
        /// The name with a new guid before its extension: "run1.las" becomes "run1_{guid}.las".
        /// </summary>
        public string GetUniqueFilename(string fileName)
        {
            return $"{Path.GetFileNameWithoutExtension(fileName)}_{Guid.NewGuid():N}{Path.GetExtension(fileName)}";
        }

        public bool FileNameHasValidChars(string fileName)
        {
            return fileName.IndexOfAny(InvalidChars) < 0 && fileName.All(c => !char.IsControl(c));
        }

        /// <summary>
        /// Creates the folder when it is missing and returns the full name of the file in it, each
        /// invalid character of the file name replaced by '_'.
        /// </summary>
        public string CreateValidFileNameAndPath(string path, string fileName)
        {
            Directory.CreateDirectory(path);
            var validName = new string(fileName.Select(c => InvalidChars.Contains(c) || char.IsControl(c) ? '_' : c).ToArray());
            return Path.Combine(path, validName);
        }
    }
}
