/*
 * File name box that takes dropped IDragDropSource objects and hands each accepted one to the
 * abstract DropDataHere. Entering and dropping share the same gate: GetDragDropSourceData pulls
 * the source out of the drag data and discards it unless the virtual DragDropDataValid accepts it.
 * An override of the validity test therefore controls both the cursor shown during the drag and
 * whether the drop is delivered. Unless Ctrl is held, the effects handed to DropDataHere lose the
 * copy bit.
 */
using System.Data;
using System.Windows.Forms;

using GSys;

//--------------------------------------------------------------------------
public abstract class DropTargetFileNameBox : SysFileNameBoxBase, IDragDropDestination
{
//
//--------------------------------------------------------------------------
//
	public abstract bool DropDataHere(DragEventArgs ea, GSys.IDragDropSource dds, uint eff);
//
//====================
	public DropTargetFileNameBox()
	{
	}
//
//--------------------------------------------------------------------------
        public virtual bool IsDragDropDestination {get {return true;}}

        public virtual bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
        {
            // Default acceptance needs a non-null first item; a source reporting nothing to drop
            // is refused.
            return (dds != null && dds.FirstItemToDrop != null);
        }

	/// <summary>
	/// A drop the control accepts (GetDragDropSourceData) goes to DropDataHere with the allowed
	/// effects; without Ctrl held the copy bit is cleared.
	/// </summary>
	protected bool DoOnDragDrop(DragEventArgs ea)
	{
	    IDragDropSource dds = GetDragDropSourceData(ea);
	    if (dds == null)
	        return false;
	    uint eff = (uint)ea.AllowedEffect;
	    // For example, AllowedEffect Copy|Link without Ctrl reaches DropDataHere as Link only.
	    DDCheckCtrlDown(ea, ref eff);
	    return DropDataHere(ea, dds, eff);
	}

	protected override void OnDragDrop(DragEventArgs ea)
	{
	    // The result is ignored; DoOnDragDrop stays available for subclasses that need to know
	    // whether the drop was taken.
	    this.DoOnDragDrop(ea);
	}
    //
    //--------------------------------------
    //
    protected void DDCheckCtrlDown(DragEventArgs ea, ref uint eff)
    {
        // KeyState bit 3, value 8, is set while Ctrl is down.
        if (((ea.KeyState >> 3) & 1) == 0)
        {                                                       // Ctrl is NOT down, only Drop
            eff &= ~(uint)DragDropEffects.Copy;
        }
    }
    //
    //--------------------------------------
    protected override void OnDragEnter(DragEventArgs ea)
    {
        // All allowed effects are shown during the drag; Copy is stripped only at drop time.
        if (GetDragDropSourceData(ea) != null)
            ea.Effect = ea.AllowedEffect;
        else
            ea.Effect = DragDropEffects.None;
    }
    //
    //--------------------------------------
    protected IDragDropSource GetDragDropSource(DragEventArgs ea)
    {
        IDragDropSource dds = null;
        string ts;
        object ao;
        ts = typeof(IDragDropSource).ToString();
        // The lookup key is the full type name of IDragDropSource, and autoConvert is on. Anything
        // stored there that is not an IDragDropSource becomes null through the as cast.
        ao = ea.Data.GetData(ts, true);
        if (ao != null)
            dds = ao as IDragDropSource;
        return dds;
    }
    //
    //--------------------------------------------------
    protected IDragDropSource GetDragDropSourceData(DragEventArgs ea)
    {
        IDragDropSource dds = GetDragDropSource(ea);
        if (dds != null && !DragDropDataValid(ea, dds))
        {
            dds = null;
        }
        return dds;
    }
}
//--------------------------------------------------------------------------
