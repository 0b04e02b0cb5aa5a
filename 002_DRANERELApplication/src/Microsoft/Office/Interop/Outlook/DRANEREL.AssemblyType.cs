using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Outlook Attachments COM interface embedded as a type stub; the Guid and DispId must match
    /// the Outlook type library.
    /// </summary>
    [TypeIdentifierAttribute()]
    [GuidAttribute("0006303C-0000-0000-C000-000000000046")]
    [ComImport]
    [DefaultMemberAttribute("Item")]
    public interface Attachments : IEnumerable
    {
        /// <summary>
        /// DispId 101 binds this call to Outlook's Add; the optional arguments can be left out.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(101)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        Attachment Add([In, MarshalAsAttribute(UnmanagedType.Struct)] object Source, [In, Optional, MarshalAsAttribute(UnmanagedType.Struct)] object Type, [In, Optional, MarshalAsAttribute(UnmanagedType.Struct)] object Position, [In, Optional, MarshalAsAttribute(UnmanagedType.Struct)] object DisplayName);
    }
}
