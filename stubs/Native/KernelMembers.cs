// Stand-in for native member functions of kernel structs that the start path calls (the rest of the
// generated struct members in KernelTypes.cs throw NotSupportedException): plain bodies on zeroed blocks.
using System;

public unsafe partial struct KQDMEXeEng
{
    public unsafe partial struct DMEToolList_t
    {
        /// <summary>The tool list keeps its first entry in its first slot; a zeroed list is empty.</summary>
        public bool IsEmpty()
        {
            fixed (DMEToolList_t* p = &this) return *(int*)p == 0;
        }
    }
}

public unsafe partial struct KD3L
{
    /// <summary>Sets the direction x,y,z, normalised as the kernel does, with the length indicator at +40.</summary>
    public KD3L* Construct(double x, double y, double z)
    {
        fixed (KD3L* a = &this)
        {
            a->x = x; a->y = y; a->z = z;
            Normalize(a);
            a->Len = Math.Sqrt(a->x * a->x + a->y * a->y + a->z * a->z);
            Normalize(a);
            return a;
        }
    }

    private static void Normalize(KD3L* a)
    {
        double n = Math.Sqrt(a->x * a->x + a->y * a->y + a->z * a->z);
        if (n > 0) { a->x /= n; a->y /= n; a->z /= n; }
    }
}
