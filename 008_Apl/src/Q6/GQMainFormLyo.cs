using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using DBs;

namespace Q6
{
public partial class GQMainFormLyo            // Quindos main window layout class
{
private GSys.GSysMainWindow _mw;              // the form (that this class layouts)
private GSys.GSysContextMenu _ContextMenu;    // the context menu of this form
private bool _Dirty;
private unsafe KQName *_cnfnam;

public GQMainFormLyo(GSys.GSysMainWindow mw)
{_mw = mw; InitInst();}

public bool Dirty {
get {return _Dirty;}
}

public void ShowContextMenu(Control ctr, Point p)
{
if (_ContextMenu != null) {
 _ContextMenu.UpdateState();
 _ContextMenu.Show(ctr, p);
}
}

[return:MarshalAs(UnmanagedType.I1)]
public unsafe bool SaveAs(KQName *name)
{
// Marks the layout dirty before saving, whether or not the database save succeeds.
_Dirty = true;

// The stored config name is replaced by the new one only when the save succeeds; the method
// returns false otherwise.
if (!SaveConfigInDB(name))
 return false;
Module.rka(_cnfnam, name);

return true;
}

[return:MarshalAs(UnmanagedType.I1)]
public unsafe bool SaveConfigInDB()
{return SaveConfigInDB(_cnfnam);} // save config according to related name

[return:MarshalAs(UnmanagedType.I1)]
protected unsafe bool LoadConfigFromDB(KQName *name)
{
bool t0, t1;
GSys.GXmlElement cnfn;
GSys.GXmlElement z;

cnfn = GSys.GXmlElement.TopFromString(Module.tgo(name));

// Restores the window only when the text parses and has a second child element; returns false
// otherwise and leaves the window untouched.
if ((t0 = (cnfn != null)))
 if ((t0 = ((z = cnfn.get_XmlEleAt(1)) != null)))
 _mw.StateFromXmlDoc(z);

return t0;
}

private unsafe void InitInst()
{
_ContextMenu = (GDef.GContextMenu) (new GDef.GContextMenu(null));
// The name buffer is allocated once per instance and reused by later saves.
_cnfnam = (KQName *)Module.rjy((KQName *)Module.@new((uint)sizeof(KQName)), 1);
}
}
}
