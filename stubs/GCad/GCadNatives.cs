// Stand-in for native types that GCad names and that the shared kernel declarations lack: the colour-table
// XML record of the evaluation data (its name pointer at +28).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 32)]
public unsafe struct KQColorXml
{
    [FieldOffset(28)] public int NameA;
}

// The kernel's environment query whether nominal surfaces are rebuilt from measured elements
// (a setting of the measuring environment; off unless set).
internal unsafe partial class Module1
{
    internal static bool UseNomSurfaces;
    internal static bool EnvUseNomSurfaces(KEnv* env) => UseNomSurfaces;

    // Scales the direction to unit length; a zero vector stays as it is.
    internal static void Normalize(KD3* v)
    {
        double l = System.Math.Sqrt(v->I * v->I + v->J * v->J + v->K * v->K);
        if (l > 0) { v->I /= l; v->J /= l; v->K /= l; }
    }

    // Sets a CAD colour's red, green and blue (0..1), kept as the colour readers of the kernel stand-in read them.
    internal static void QuantityColorSetValues(Quantity_Color* c, double r, double g, double b)
    {
        ((float*)c)[0] = (float)r;
        ((float*)c)[1] = (float)g;
        ((float*)c)[2] = (float)b;
    }
}
