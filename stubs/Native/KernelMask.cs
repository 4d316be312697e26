// Stand-in for the native kernel's field masks (DBs.KQDBMsk), the layout the object editor shows a record in:
// a mask holds its cells (descriptor and line of each, from 1) in a low-heap block whose count it keeps at +0
// and whose address at +4; a cell's content is its field value as text.
using System.Globalization;

namespace DBs
{
    public unsafe partial struct KQDBMsk
    {
        /// <summary>Lays out the mask m with one cell per descriptor of dscs, cell i on line i.</summary>
        public static void Lay(KQDBMsk* m, int[] dscs)
        {
            int* h = (int*)m;
            if (h[1] != 0) NativeHeap.Free((void*)(uint)h[1]);
            int* c = (int*)NativeHeap.Alloc((uint)(dscs.Length * 8 + 8));
            for (int i = 0; i < dscs.Length; i++) { c[2 * i] = dscs[i]; c[2 * i + 1] = i + 1; }
            h[0] = dscs.Length;
            h[1] = (int)(uint)c;
        }

        /// <summary>Cell c (from 1; below 1 the first); a mask without cells answers line 0.</summary>
        public KQDBMsk.CellAtn_t* CellAtn(int c)
        {
            fixed (KQDBMsk* m = &this)
            {
                int* h = (int*)m;
                if (h[0] == 0) return (CellAtn_t*)h;
                c = c < 1 ? 1 : c > h[0] ? h[0] : c;
                return (CellAtn_t*)((int*)(uint)h[1] + 2 * (c - 1) + 1);
            }
        }

        /// <summary>The descriptor of cell i (from 1); 0 past the last cell.</summary>
        public int LoadCellDsc(int i)
        {
            fixed (KQDBMsk* m = &this)
            {
                int* h = (int*)m;
                return i >= 1 && i <= h[0] ? ((int*)(uint)h[1])[2 * (i - 1)] : 0;
            }
        }

        public void LoadCellContent(int dsc, int v, KString* s) => KStrings.Set(s, v.ToString(CultureInfo.InvariantCulture));

        public void LoadCellContent(int dsc, double v, KString* s) => KStrings.Set(s, v.ToString(CultureInfo.InvariantCulture));
    }
}
