/*
 * Lays out the GDI BITMAP fields in their usual order, with bmBits kept as a native IntPtr.
 */
using System;

namespace CyveRio.DsgControls
{
    public struct BITMAP
    {
        public long bmType;
        public long bmWidth;
        public long bmHeight;
        public long bmWidthBytes;
        public short bmPlanes;
        public short bmBitsPixel;
        public IntPtr bmBits;
    }
}
