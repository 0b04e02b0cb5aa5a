using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using ComDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace LatNavNet
{
    /// <summary>
    /// Reads the files of a drag from Outlook (attachments or mails): their names from the
    /// FileGroupDescriptor format and the bytes of each from FileContents, which is asked for
    /// file by file through the COM data object.
    /// </summary>
    public class OutlookDataObject
    {
        // A FILEDESCRIPTOR holds 72 bytes of fields and then a 260-character file name.
        private const int DescriptorFieldsSize = 72;
        private const int MaxPath = 260;

        private readonly System.Windows.Forms.IDataObject _data;

        public OutlookDataObject(System.Windows.Forms.IDataObject data)
        {
            _data = data;
        }

        /// <summary>
        /// The names in the file group descriptor, the Unicode form when the drag offers it.
        /// </summary>
        public string[] GetDataFileNames()
        {
            var unicode = _data.GetDataPresent("FileGroupDescriptorW");
            var bytes = ((MemoryStream)_data.GetData(unicode ? "FileGroupDescriptorW" : "FileGroupDescriptor")).ToArray();
            var charSize = unicode ? 2 : 1;
            var encoding = unicode ? Encoding.Unicode : Encoding.Default;
            var names = new string[BitConverter.ToInt32(bytes, 0)];
            for (var i = 0; i < names.Length; i++)
            {
                var nameStart = 4 + i * (DescriptorFieldsSize + MaxPath * charSize) + DescriptorFieldsSize;
                names[i] = encoding.GetString(bytes, nameStart, MaxPath * charSize).Split('\0')[0];
            }

            return names;
        }

        /// <summary>
        /// One MemoryStream per file, in the order of GetDataFileNames.
        /// </summary>
        public Stream[] GetFileStreams()
        {
            var streams = new Stream[GetDataFileNames().Length];
            for (var i = 0; i < streams.Length; i++)
            {
                streams[i] = GetFileStream(i);
            }

            return streams;
        }

        private MemoryStream GetFileStream(int index)
        {
            var format = new FORMATETC
            {
                cfFormat = (short)DataFormats.GetFormat("FileContents").Id,
                dwAspect = DVASPECT.DVASPECT_CONTENT,
                lindex = index,
                ptd = IntPtr.Zero,
                tymed = TYMED.TYMED_ISTREAM | TYMED.TYMED_HGLOBAL
            };
            ((ComDataObject)_data).GetData(ref format, out var medium);
            try
            {
                if (medium.tymed == TYMED.TYMED_ISTREAM)
                {
                    var comStream = (IStream)Marshal.GetObjectForIUnknown(medium.unionmember);
                    comStream.Stat(out var stat, 1);
                    var buffer = new byte[stat.cbSize];
                    comStream.Read(buffer, buffer.Length, IntPtr.Zero);
                    return new MemoryStream(buffer);
                }

                var size = (int)GlobalSize(medium.unionmember).ToUInt32();
                var pointer = GlobalLock(medium.unionmember);
                try
                {
                    var buffer = new byte[size];
                    Marshal.Copy(pointer, buffer, 0, size);
                    return new MemoryStream(buffer);
                }
                finally
                {
                    GlobalUnlock(medium.unionmember);
                }
            }
            finally
            {
                ReleaseStgMedium(ref medium);
            }
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern UIntPtr GlobalSize(IntPtr hMem);

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref STGMEDIUM medium);
    }
}
