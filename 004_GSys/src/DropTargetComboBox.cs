/*
 * Combo box that accepts dropped IDragDropSource objects and passes each accepted drop to the
 * abstract DropDataHere. OnDragEnter and OnDragDrop both call GetDragDropSourceData, which reads
 * the source from the drag data and then checks it with the virtual DragDropDataValid. Overriding
 * that check therefore changes both the drag feedback and whether a drop arrives at all. On drop,
 * the allowed effects are passed on, but the copy bit is removed unless Ctrl is held.
 */
using System.Data;
using System.Windows.Forms;

using GSys;

//--------------------------------------------------------------------------
public abstract class DropTargetComboBox : SysComboBoxBase, IDragDropDestination
{
//
//--------------------------------------------------------------------------
//
	public abstract bool DropDataHere(DragEventArgs ea, GSys.IDragDropSource dds, uint eff);
//
//====================
	public DropTargetComboBox()
	{
	}
//
//--------------------------------------------------------------------------
        public virtual bool IsDragDropDestination {get {return true;}}

        public virtual bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
        {
            // By default a source is accepted only when it has a first item to drop, so an empty
            // source gives no feedback and no drop.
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
	    // Example: AllowedEffect Copy|Move (value 3) with Ctrl up becomes Move (2), and with Ctrl
	    // down it stays 3.
	    DDCheckCtrlDown(ea, ref eff);
	    return DropDataHere(ea, dds, eff);
	}

	protected override void OnDragDrop(DragEventArgs ea)
	{
	    // The bool from DoOnDragDrop is discarded, so a refused drop leaves the control as it was.
	    this.DoOnDragDrop(ea);
	}
    //
    //--------------------------------------
    //
    protected void DDCheckCtrlDown(DragEventArgs ea, ref uint eff)
    {
        // Bit 3 (value 8) of DragEventArgs.KeyState is the Ctrl key.
        if (((ea.KeyState >> 3) & 1) == 0)
        {                                                       // Ctrl is NOT down, only Drop
            eff &= ~(uint)DragDropEffects.Copy;
        }
    }
    //
    //--------------------------------------
    protected override void OnDragEnter(DragEventArgs ea)
    {
        // The feedback offers every allowed effect, including Copy without Ctrl, because the Ctrl
        // filter is applied only when the drop happens.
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
        // The data is looked up under the interface's full type name, so the source must have been
        // stored under that exact format string. An object of any other type stored there yields
        // null.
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
