/*
 * Declares local COM interop types for a tablet library: two interfaces matched by GUID and
 * dispatch ID, and two enums tagged with a type-library GUID and full name so the runtime treats
 * them as equivalent to that library's own types.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace wgssSTU
{
    #region Imports

    [Guid("20005380-DA13-492A-A97F-EE5811B49B1C")]
    [ComImport]
    [TypeIdentifier]
    public interface ITabletEventsException
    {
        [DispId(7425)]
        void getException();
    }


    [Guid("20006935-F639-4B1E-845F-5B6A6E590E7F"), ComImport]
    [TypeIdentifier]
    public interface IUsbDevice
    {
        ushort idProduct
        {
            [DispId(0x802)]
            get;
        }
    }

    #endregion
    #region Enums
    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.Scale")]
    public enum Scale
    {
        Scale_Stretch,
        Scale_Fit,
        Scale_Clip
    }


    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.encodingMode")]
    public enum encodingMode
    {
        EncodingMode_1bit = 0,
        EncodingMode_1bit_Zlib = 1,
        EncodingMode_16bit = 2,
        EncodingMode_24bit = 4,
        /// <summary>
        /// Each bulk value is its base mode plus 0x10: 16bit (2) gives 0x12, and 24bit (4) gives
        /// 20, which is 0x14.
        /// </summary>
        EncodingMode_1bit_Bulk = 0x10,
        EncodingMode_16bit_Bulk = 0x12,
        EncodingMode_24bit_Bulk = 20,
        /// <summary>
        /// The names below reuse earlier values: Raw, Zlib and Bulk equal the 1-bit modes, and
        /// 16bit_565 equals 16bit.
        /// </summary>
        EncodingMode_Raw = 0,
        EncodingMode_Zlib = 1,
        EncodingMode_Bulk = 0x10,
        EncodingMode_16bit_565 = 2,
    }
    #endregion
}
