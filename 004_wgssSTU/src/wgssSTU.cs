/*
 * Declares COM interfaces and event delegates for the wgssSTU library, marked TypeIdentifier so
 * the runtime matches them to the library's types by GUID. Callers read error codes, model name,
 * pen samples and tablet capability, and attach handlers for pen data and report exceptions.
 */
namespace wgssSTU
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComImport, DefaultMember("value"), Guid("20001A79-3839-4E67-9855-075A7312AA0D"), TypeIdentifier]
    public interface IErrorCode
    {
        /// <summary>
        /// DispId 0 makes value the default property, agreeing with the DefaultMember attribute on
        /// the interface.
        /// </summary>
        int value { [DispId(0)] get; }
        /// <summary>
        /// BStr marshaling turns the COM string into a managed string on each read.
        /// </summary>
        string message { [DispId(0x1e02)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    [ComImport, Guid("200021D5-E224-4C70-A8CB-A62E90183DA9"), TypeIdentifier]
    public interface IInformation
    {
        string modelName { [DispId(0xb01)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    [ComImport, Guid("20003BCE-8DD9-43AD-819B-F746171CA1EC"), TypeIdentifier]
    public interface IPenData
    {
        ushort pressure { [DispId(0xd03)] get; }
        ushort x { [DispId(0xd04)] get; }
        ushort y { [DispId(0xd05)] get; }
    }
    [ComImport, Guid("200028BD-1A2E-4C77-BEBB-EBEF8989EFEA"), TypeIdentifier]
    public interface ICapability
    {
        /// <summary>
        /// Tablet maxima and screen size are separate properties, so mapping pen x and y onto the
        /// screen needs both.
        /// </summary>
        ushort tabletMaxX { [DispId(0xc01)] get; }
        ushort tabletMaxY { [DispId(0xc02)] get; }
        ushort screenWidth { [DispId(0xc04)] get; }
        ushort screenHeight { [DispId(0xc05)] get; }
    }
    /// <summary>
    /// The scope GUID and full type name let the runtime match this delegate to the library's
    /// handler type.
    /// </summary>
    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.ITabletEvents2_onGetReportExceptionEventHandler")]
    public delegate void ITabletEvents2_onGetReportExceptionEventHandler([In, MarshalAs(UnmanagedType.Interface)] ITabletEventsException pException);

    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.ITabletEvents2_onPenDataEventHandler")]
    public delegate void ITabletEvents2_onPenDataEventHandler([In, MarshalAs(UnmanagedType.Interface)] IPenData pPenData);
}
