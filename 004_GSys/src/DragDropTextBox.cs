/*
 * A text box that accepts drops only from an IDragDropSource that is stored in the drag data under
 * the interface's type name and has a first item to drop. OnDragEnter shows the allowed effects
 * for such a source. OnDragDrop passes the source on to the subclass's DropDataHere with the
 * allowed effects, with copy removed unless Ctrl is held.
 */
using System.Windows.Forms;
using GSys;

public abstract class DragDropTextBox : GSysTextBoxBase, IDragDropDestination
{
public DragDropTextBox() : base()
	{
	}

public virtual bool IsDragDropDestination
	{
	get
		{return(true);}
	}


public virtual bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
	{
	bool            valid;

	valid = dds != null;
	if(valid)
		valid   = dds.FirstItemToDrop != null;
	return(valid);
	}


public abstract bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff);

/// <summary>
/// A drop the control accepts (GetDragDropSourceData) goes to DropDataHere with the allowed
/// effects; without Ctrl held the copy bit is cleared.
/// </summary>
protected unsafe bool DoOnDragDrop(DragEventArgs ea)
{
    IDragDropSource dds = GetDragDropSourceData(ea);
    if (dds == null)
        return false;
    uint eff = (uint)ea.AllowedEffect;
    DDCheckCtrlDown(ea, ref eff);
    return DropDataHere(ea, dds, eff);
}

protected override void OnDragDrop(DragEventArgs ea)
	{
	DoOnDragDrop(ea);
	}


protected unsafe void DDCheckCtrlDown(DragEventArgs ea, ref uint eff)
	{
	// KeyState bit 8 is Ctrl; clearing bit 1 removes DragDropEffects.Copy, so Copy|Move (3)
	// becomes Move (2).
	if((ea.KeyState & 8) == 0)
		eff     &= 0xfffffffe;
	}


protected override void OnDragEnter(DragEventArgs ea)
	{
	if(GetDragDropSourceData(ea) != null)
		ea.Effect   = ea.AllowedEffect;
	else
		ea.Effect   = DragDropEffects.None;
	}


protected IDragDropSource GetDragDropSource(DragEventArgs ea)
	{
	IDragDropSource     ds;
	string              tnm;
	object              o;

	ds      = null;
	tnm     = (typeof(IDragDropSource)).ToString();
	// The lookup uses the interface's full name with conversion allowed; data of any other type
	// ends up null through the as-cast.
	o       = ea.Data.GetData(tnm, true);
	if(o != null)
		ds  = o as IDragDropSource;
	return(ds);
	}


protected IDragDropSource GetDragDropSourceData(DragEventArgs ea)
	{
	IDragDropSource       ds;

	ds      = GetDragDropSource(ea);
	if((ds != null) && !DragDropDataValid(ea, ds))
		ds  = null;
	return(ds);
	}

} // End of DragDropTextBox class
