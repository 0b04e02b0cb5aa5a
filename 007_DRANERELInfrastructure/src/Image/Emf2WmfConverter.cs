/*
 * Converts a GDI+ Metafile to Windows Metafile bytes through native GDI and GDI+ calls, and can
 * also write the enhanced metafile or ready-made bytes to disk. Each public Metafile method takes
 * the native enhanced-metafile handle, does its work with it, and deletes the handle in a finally
 * block. ConvertAndSave writes the EMF file first and then converts, using the same handle for
 * both before it is released.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace DRANEREL.Infrastructure.Image
{
	public class Emf2WmfConverter
	{
		private const int MM_ISOTROPIC = 7;
		private const int MM_ANISOTROPIC = 8;

		[Flags]
		private enum EmfToWmfBitsFlags
		{
			Default = 0x00000000,
			EmbedEmf = 0x00000001,
			IncludePlaceable = 0x00000002,
			NoXORClip = 0x00000004
		};

		[DllImport("gdiplus.dll")]
		private static extern uint GdipEmfToWmfBits(IntPtr hEmf, uint bufferSize, byte[] buffer, int mappingMode, EmfToWmfBitsFlags flags);

		[DllImport("gdi32.dll")]
		private static extern void DeleteEnhMetaFile(IntPtr hEmf);

		[DllImport("gdi32.dll")]
		private static extern IntPtr CopyEnhMetaFile(IntPtr hEmf, string fileName);

		[DllImport("gdi32.dll")]
		private static extern IntPtr SetMetaFileBitsEx(uint bufferSize, byte[] buffer);

		[DllImport("gdi32.dll")]
		private static extern IntPtr CopyMetaFile(IntPtr hWmf, string fileName);

		[DllImport("gdi32.dll")]
		private static extern void DeleteMetaFile(IntPtr hEmf);

		/// <summary>
		/// Uses the usual two-call pattern: a call with a zero size and null buffer returns the
		/// byte count needed, and a second call with the same mapping mode and flags fills a buffer
		/// of that size.
		/// </summary>
		private byte[] Convert(IntPtr hEmf)
		{
			//Get the size of the buffer required.
			var bufferSize = GdipEmfToWmfBits(hEmf, 0, null, MM_ANISOTROPIC, EmfToWmfBitsFlags.IncludePlaceable | EmfToWmfBitsFlags.NoXORClip);

			//Allocate the buffer.
			var wmfBits = new byte[bufferSize];

			//Use the API to create the bits.
			GdipEmfToWmfBits(hEmf, bufferSize, wmfBits, MM_ANISOTROPIC, EmfToWmfBitsFlags.IncludePlaceable | EmfToWmfBitsFlags.NoXORClip);

			return wmfBits;
		}

		public byte[] ConvertAndSave(Metafile mf, FileInfo outFile)
		{
			// The handle taken from the Metafile is owned here and must stay valid until both the
			// save and the conversion finish, which is why deletion waits for the finally block.
			var hEmf = mf.GetHenhmetafile();

			try
			{
				SaveEmf(hEmf, outFile);

				return Convert(hEmf);
			}
			finally
			{
				DeleteEnhMetaFile(hEmf);
			}
		}

		public byte[] Convert(Metafile mf)
		{
			var hEmf = mf.GetHenhmetafile();

			try
			{
				return Convert(hEmf);
			}
			finally
			{
				DeleteEnhMetaFile(hEmf);
			}
		}

		private void SaveEmf(IntPtr hEmf, FileInfo outFile)
		{
			// CopyEnhMetaFile writes the file and returns a second handle to the copy; deleting
			// that handle at once leaves the written file in place.
			DeleteEnhMetaFile(CopyEnhMetaFile(hEmf, outFile.FullName));
		}

		public void SaveEmf(Metafile mf, FileInfo outFile)
		{
			var hEmf = mf.GetHenhmetafile();

			try
			{
				SaveEmf(hEmf, outFile);
			}
			finally
			{
				DeleteEnhMetaFile(hEmf);
			}
		}

		public void SaveWmf(byte[] bytes, FileInfo outFile)
		{
			System.IO.File.WriteAllBytes(outFile.FullName, bytes);
		}
	}
}
