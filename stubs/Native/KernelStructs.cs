// Stand-in home of the native kernel structs KString, DBs.KQName and KP3D3 (moved from 008's Apl/Quindos7.cs,
// unchanged but for `partial`), so that 004 and 008 both see them; their fields are in KernelTypes.cs.
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 20)]
[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
public partial struct KString
{
    [SpecialName]
    public unsafe static void MarshalCopy(KString* a, KString* b)
    {
        Module1.StringConstructCopy(a, b);
    }
}

namespace DBs
{
    [StructLayout(LayoutKind.Sequential, Size = 100)]
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    public partial struct KQName
    {
        [SpecialName]
        public unsafe static void MarshalCopy(KQName* a, KQName* b)
        {
            Module1.QNameConstruct(a, b, 1);
        }

        [SpecialName]
        public unsafe static void MarshalDestroy(KQName* a)
        {
            Module1.QNameDestroy(a);
        }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 152)]
[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
public partial struct KP3D3
{
    [SpecialName]
    public unsafe static void MarshalCopy(KP3D3* a, KP3D3* b)
    {
        Module1.P3D3ConstructCopy(a, b, 1);
    }

    [SpecialName]
    public unsafe static void MarshalDestroy(KP3D3* a)
    {
        Module1.P3D3Destroy(a);
    }
}
