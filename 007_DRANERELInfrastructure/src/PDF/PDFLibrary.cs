/*
 * Thin wrappers over a native PDF library, each forwarding its arguments to the dll object along
 * with this instance's ID. Every method returns 0 when the dll object is null, so a 0 result can
 * mean either an unloaded library or a result of 0 from the call. StoreCustomDataFromString is the
 * only one that manages memory: it copies a managed byte array into a buffer owned by the library
 * for the length of one call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace DRANEREL.Infrastructure.PDF
{
	public partial class PDFLibrary
	{
		/// <summary>
		/// Pins the array so its address stays fixed, copies its bytes into a newly created library
		/// buffer, calls the store function with that buffer, then releases the buffer and unpins
		/// the array. The array must stay pinned until AddToBuffer has copied it.
		/// </summary>
		public int StoreCustomDataFromString(string Key, byte[] NewValue, int Location, int Options)
		{
			// Every wrapper returns 0 when the dll object is null instead of calling into it.
			if(dll == null)
				return 0;

			GCHandle nvhandle = GCHandle.Alloc(NewValue, GCHandleType.Pinned);
			IntPtr nv = dll.DebenuPDFLibraryCreateBuffer(instanceID, NewValue.Length);
			dll.DebenuPDFLibraryAddToBuffer(instanceID, nv, nvhandle.AddrOfPinnedObject(), NewValue.Length);

			int trp = dll.DebenuPDFLibraryStoreCustomDataFromString(instanceID, Key, nv, Location, Options);

			dll.DebenuPDFLibraryReleaseBuffer(instanceID, nv);
			nvhandle.Free();

			return trp;
		}

		public int StringResultLength()
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryStringResultLength(instanceID);
		}

		public int TestTempPath()
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryTestTempPath(instanceID);
		}

		public int TransformFile(string InputFileName, string Password, string OutputFileName, int TransformType, int Options)
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryTransformFile(instanceID, InputFileName, Password, OutputFileName, TransformType, Options);
		}

		public int UnlockKey(string LicenseKey)
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryUnlockKey(instanceID, LicenseKey);
		}

		public int Unlocked()
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryUnlocked(instanceID);
		}

		public int UpdateAndFlattenFormField(int Index)
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryUpdateAndFlattenFormField(instanceID, Index);
		}

		public int UpdateAppearanceStream(int Index)
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryUpdateAppearanceStream(instanceID, Index);
		}

		public int UpdateTrueTypeSubsettedFont(string SubsetChars)
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryUpdateTrueTypeSubsettedFont(instanceID, SubsetChars);
		}

		public int UseKerning(int Kern)
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryUseKerning(instanceID, Kern);
		}

		public int UseUnsafeContentStreams(int SafetyLevel)
		{
			if(dll == null)
				return 0;

			return dll.DebenuPDFLibraryUseUnsafeContentStreams(instanceID, SafetyLevel);
		}
	}
}
