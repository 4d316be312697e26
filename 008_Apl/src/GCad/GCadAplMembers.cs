using System;
using System.Drawing;
using GSys;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GCad.Tests")]

// GCad members the Apl side (GCadViewService, GMW) calls that no file held, written from their callers.
namespace GCad
{
    /// <summary>The viewer an added view box may be given to edit in; the service passes none so far.</summary>
    public class GQEditViewer : GViewer
    {
    }

    /// <summary>The measured-points view box: kept apart from the open views, it cannot be closed.</summary>
    public class GQNPtViewBox : GQViewBox
    {
        public GQNPtViewBox(IMainWindow main) : base(main)
        {
        }
    }

    /// <summary>The container the measured-points view box goes into: beside the measuring pages.</summary>
    public static class CntnrIdxCad
    {
        public const ContainerIndex ContainerNPtViewBox = ContainerIndex.RightWIdx;
    }

    public partial class GQViewBox
    {
        /// <summary>
        /// True while a group of a shown document is selected (the reference ClearSelectedDocRef
        /// unwinds); def when the view shows no document.
        /// </summary>
        public bool HasSelectedDocRefs(bool def)
        {
            GViewer viewer = _Viewer;
            if (viewer == null || viewer.SelectedDoc == null)
                return def;
            return viewer.SelectedShapes != null;
        }

        /// <summary>Shows the view in its own window over the rectangle rc (a Rectangle), on top when asked.</summary>
        public void ShowCmmPath(ValueType rc, bool topmost)
        {
            UseDockForm(topmost);
            if (DockForm != null)
            {
                if (rc is Rectangle)
                    DockForm.Bounds = (Rectangle)rc;
                DockForm.TopMost = topmost;
                DockForm.Visible = true;
            }
            ReFresh(false);
        }
    }
}
