using Apl;

// The enumerations that the point-generation data, the views and the workers name but that no file declared.
// Member names carry the prefix their GEnumProp table is built with (the stored strings resolve against them).
namespace GCad
{
    public enum GenTypeId { GENSEC, GENCNT, GENMDL }
    public enum SecTypeId { SECNON, SECPLA, SECCYL, SECFAC }
    public enum LinId { LinNone, LinStart, LinEnd }
    // The layout view's actions: the run of GSys.ActionId layout ids the view enables (AcIdLgdSnapToGrid .. AcIdVertDecr).
    public enum QAction { SnapToGrid = (int)GSys.ActionId.AcIdLgdSnapToGrid, AutoLayout, IncGridH, DecGridH, IncGridV, DecGridV }

    /// <summary>The change codes of a visualised element, as the point pages raise them (Apl.CCId).</summary>
    public static class VisuCC
    {
        public const CCId VisuNewEle = CCId.NewCollection;
        public const CCId VisuNewEleAndMode = CCId.CollectionChanged;
        public const CCId VisuDestroy = CCId.Abandoned;
        public const CCId VisuDestroyEle = CCId.Cleared;
        public const CCId VisuModeChanged = CCId.SelectionChanged;
        public const CCId VisuLineChanged = CCId.ActiveLineChanged;
        public const CCId VisuPntChanged = CCId.LineContentChanged;
        public const CCId VisuAtnReplaced = CCId.BitmapAvailable;
        public const CCId VisuDevChanged = CCId.Recalculate;
        public const CCId VisuDevReCalculated = CCId.Recalculated;
    }

    namespace Cad
    {
        /// <summary>Slots of the 5-slot colour level table.</summary>
        public static class DbConstants
        {
            public enum ColorMap { UTol = 1, UWarn = 2, ERR = 3, OWarn = 4, OTol = 5 }
        }
    }

    public partial class GCadGenSnglPtData
    {
        public enum ActivePntTypes { LPTCLN, LPTCLS, LPTCLC, LPTPRB }
        public enum ActivePosTypes { LPSEDT, LPSLST }
    }
    public partial class GCadGenPntsData { public enum ActiveGenTypes { LGTLIN, LGTCIR, LGTHLX } }
    public partial class GCadGenCirPntsData
    {
        public enum ActiveGenTypes { LGTCIR, LGTHLX }
        public enum ActiveParTypes { LPTCNT, LPTDLT }
    }
    public partial class GCadGenCylPntsData
    {
        public enum ActiveGenTypes { LGTCIR, LGTHLX }
        public enum ActiveParTypes { LPTCNT, LPTDLT, LPTDCE, LPTHGT, LPTLED }
    }
    public partial class GCadGenPlaPntsData { public enum ActiveGenTypes { LINPTS, LINGRD, LINCLN, LINBOF } }
    public partial class GCadGenSurfPntsData { public enum ActiveGenTypes { LGTPTS, LGTGRD } }
    public partial class GCadShtMtlPntsData
    {
        public enum ActiveGenTypes { SMTPTS, SMTGRD }
        public enum ActiveSortTypes { SMTNON, SMTXYZ }
        public enum ActiveSMtTypes { SMTHOL, SMTEDG }
    }
    public partial class GCadProfilData { public enum ActivePropTypes { PRPSTD, PRPACN, PRPMDL } }
    public partial class GCadSelectPntsData { public enum ActiveSelTypes { SELPNT, SELALL } }
    public partial class GCadEvaPntsData { public enum ActiveTextFlags { LTFnone = -1, LTFoTol = 0, LTFuTol, LTFmax } }
}
