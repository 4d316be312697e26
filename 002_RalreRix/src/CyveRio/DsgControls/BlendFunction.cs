using System;
using System.Runtime.InteropServices;

namespace CyveRio.DsgControls
{
    /// <summary>
    /// structure for per-pixel alpha blit
    /// </summary>
    /// <remarks>
    /// This structure must be 4 bytes because it is a type-punned version of the Int32 value.
    /// </remarks>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BLENDFUNCTION
    {
        /// <summary>
        /// The source blend operation. Currently, the only source and destination blend operation
        /// that has been defined is AC_SRC_OVER. For details, see the Remarks section.
        /// </summary>
        public byte BlendOp;

        /// <summary>
        /// Must be zero.
        /// </summary>
        public byte BlendFlags;

        /// <summary>
        /// Specifies an alpha transparency value to be used on the entire source bitmap.
        /// The SourceConstantAlpha value is combined with any per-pixel alpha values in
        /// the source bitmap. If you set SourceConstantAlpha to 0, it is assumed that your
        /// image is transparent. Set the SourceConstantAlpha value to 255 (opaque)
        /// when you only want to use per-pixel alpha values.
        /// </summary>
        public byte SourceConstantAlpha;

        /// <summary>
        /// This member controls the way the source and destination bitmaps are interpreted.
        /// </summary>
        /// <remarks>
        /// AC_SRC_ALPHA should only be set if the source bitmap has an alpha channel (that is,
        /// each pixel has its own alpha value). The application should set the source bitmap format
        /// to 32BPP_ARGB or 32BPP_PARGB and combine it with the other alpha constant.
        /// </remarks>
        public byte AlphaFormat;
    }//BLENDFUNCTION

    /// <summary>
    /// Actually the value of AlphaFormat
    /// </summary>
    public enum AlphaFlags : byte
    {
        /// <summary>
        /// Values for BlendOp and AlphaFormat of BLENDFUNCTION.
        /// </summary>
        AC_SRC_OVER = 0x00,
        /// <summary>
        /// Set only when the source bitmap carries per-pixel alpha.
        /// </summary>
        AC_SRC_ALPHA = 0x01
    }
}
