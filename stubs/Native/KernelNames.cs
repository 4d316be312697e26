// Stand-in for kernel names declared in the native headers that 008 uses: the element-type codes of
// K3DEle and the type-to-unit mapping of a QDaTy. Plain declarations; values chosen, not recovered.
namespace DBs
{
    public static class TypeIdQDaTyOps
    {
        /// <summary>The DB unit a data type is kept in; the stand-in keeps every type in the base DB.</summary>
        public static DBsU ToUC(this TypeId.QDaTy t) => DBsU.BBasDBs;
    }
}

/// <summary>Element types of a 3D element (K3DEle.EleType).</summary>
public enum EleTypes { T_PLAN = 1, T_BOX = 2, T_PARA = 3, T_CY2S = 4, T_RING = 5, T_SPHS = 6, T_SPHSE = 7, T_SPHSE2 = 8 }
