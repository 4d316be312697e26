// Stand-in for native member functions of kernel structs that the start path calls (the rest of the
// generated struct members in KernelTypes.cs throw NotSupportedException): plain bodies on zeroed blocks.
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
