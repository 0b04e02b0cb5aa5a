using System.Collections.Generic;

namespace DRANEREL.Rest.Model.Upload
{
    /// <summary>
    /// Server's answer to a data file posted to a lateral.
    /// </summary>
    public class DataUpload
    {
        public bool Success { get; set; }
        /// <summary>
        /// Records read from the file.
        /// </summary>
        public int Count { get; set; }
        public string FileType { get; set; }
        /// <summary>
        /// Milliseconds the server took.
        /// </summary>
        public long Duration { get; set; }
        public List<string> Errors { get; set; }
    }
}
