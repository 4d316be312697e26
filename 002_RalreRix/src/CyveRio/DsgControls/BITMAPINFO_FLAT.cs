/*
 * Flattens the BITMAPINFOHEADER members into prefixed bmiHeader_ fields so that the whole
 * structure marshals as one block. The header is followed by bmiColors, which is marshaled by
 * value as an inline array of exactly SizeConst bytes.
 */
using System.Runtime.InteropServices;

namespace CyveRio.DsgControls
{
    public struct BITMAPINFO_FLAT
    {
        public int bmiHeader_biSize;
        public int bmiHeader_biWidth;
        public int bmiHeader_biHeight;
        public short bmiHeader_biPlanes;
        public short bmiHeader_biBitCount;
        public int bmiHeader_biCompression;
        public int bmiHeader_biSizeImage;
        public int bmiHeader_biXPelsPerMeter;
        public int bmiHeader_biYPelsPerMeter;
        public int bmiHeader_biClrUsed;
        public int bmiHeader_biClrImportant;
        [
   MarshalAsAttribute(
       UnmanagedType.ByValArray,
       SizeConst = 1024)]
        public byte[] bmiColors;
    }
}
