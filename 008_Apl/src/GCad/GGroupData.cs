/*
 * Tree nodes that show a native KOCGroup, reading its fields at fixed byte offsets from the group
 * pointer held in GGroupDataBase. The fields used are a name string pointer at 28, a type integer
 * at 8, a flag byte at 48, a hash at 40 and a double at 64. GGroupData is the group node, and
 * InsertAttributes hangs type, hidden, colour and hash child nodes under it. Each child's Refresh
 * rebuilds its text and icon from the current native values. GHiddenData also refreshes its parent
 * group, so the group's grey or normal text colour follows the flag.
 */
using System ;
using System.Windows.Forms ;
using System.Drawing ;
using GSys ;
using OCAS ;
using UICtrl.Controls ;

namespace GCad
{
  /*************************************************************************
  *                                                                       *
  *   class GGroupData.                                                   *
  *                                                                       *
  *************************************************************************/
  public partial class GGroupData : GGroupDataBase
  {
    public unsafe GGroupData (KOCGroup * group) : base(group)
    {
      try
      {
	bool comp = IsCompositeGroup ;
	// Composite groups use icon 17 and other groups icon 16, the same for the normal and the
	// selected state.
	int  bmi1 = (comp) ? 17 : 16 ;
	int  bmi2 = (comp) ? 17 : 16 ;
	ImageIndex = bmi1 ;
	SelectedImageIndex = bmi2 ;
	Refresh() ;
      }
      catch ( Exception )
      {
	Dispose(true) ;
	throw ;
      }
    }
/**************
**
**    Copy ()
**
**************/
    public unsafe GGroupData Copy ()
    {
      // The copy wraps the same native pointer, so both nodes show the same group; child nodes are
      // not copied.
      return new GGroupData(_group) ;
    }
/**************
**
**    Refresh ()
**
**************/
    public unsafe void Refresh ()
    {
      try
      {
	// The pointer stored at offset 28 is read as a null-terminated 8-bit string for the label.
	byte *		a = *(byte **)((byte *)_group + 28) ;
	
	Text = new string((sbyte *)a) ;
	// Nodes that OcTreeView marks as selected keep their colour; others turn grey when the byte at
	// offset 48 is nonzero.
	if ( ! OcTreeView.IsMarkedSelected(this) )
	{
	  bool	hid = *((byte *)_group + 48) != 0 ;
	  ForeColor = (hid) ? SystemColors.GrayText : SystemColors.WindowText ;
	}
      }
      catch ( Exception )
      {}
    }
/**************
**
**    InsertAttributes ()
**
**************/
    public unsafe void InsertAttributes ()
    {
      TreeNode	n2 ;
      // Every insert goes to index 0, so the children end up ordered hash, type, hidden, colour.
      Nodes.Insert(0,new GColorData(_group)) ;
      Nodes.Insert(0,new GHiddenData(_group)) ;
      Nodes.Insert(0,new GTypeData(_group)) ;

      long	n = *(long *)((byte *)_group + 40) ;
      // The hash is written in hex without padding, so 255 shows as "HashCode: FF".
      string	s2 = string.Format("HashCode: {0}",n.ToString("X")) ;
      n2 = new TreeNode(s2) ;
      n2.ImageIndex = 5 ;				// TreeChild
      n2.SelectedImageIndex = 5 ;			// TreeChild
      Nodes.Insert(0,n2) ;
    }
  }

  /*************************************************************************
  *                                                                       *
  *   class GTypeData.                                                    *
  *                                                                       *
  *************************************************************************/
  public class GTypeData : GGroupDataBase
  {
    public unsafe GTypeData (KOCGroup * group) : base(group)
    {
      try
      {
	Refresh() ;
      }
      catch ( Exception )
      {
	Dispose(true) ;
	throw ;
      }
    }
/**************
**
**    Refresh ()
**
**************/
    public unsafe void Refresh ()
    {
      string		typ = GCadLocalizer.Translate("Type") + ": " ;
      // The integer at offset 8 is the geometry type; it picks both the translated label and the
      // icon.
      KBaseGeoEle.GeoTyp	k = (KBaseGeoEle.GeoTyp)(*(int *)((byte *)_group + 8)) ;
      string		gt  = GCadLocalizer.Translate(GGroupXmlFormat.FormatGeoType(k,false)) ;

      Text = typ + gt ;
      KBaseGeoEle.GeoTyp	k2 = (KBaseGeoEle.GeoTyp)(*(int *)((byte *)_group + 8)) ;
      int	i = OcTypeSelectForm.GetIconIndex(k2) ;
      ImageIndex = i ;
      SelectedImageIndex = i ;
    }
  }
  /*************************************************************************
  *                                                                       *
  *   class GHiddenData.                                                  *
  *                                                                       *
  *************************************************************************/
  public class GHiddenData : GGroupDataBase
  {
    public unsafe GHiddenData (KOCGroup * group) : base(group)
    {
      try
      {
	Refresh() ;
      }
      catch ( Exception )
      {
	Dispose(true) ;
	throw ;
      }
    }
/**************
**
**    Refresh ()
**
**************/
    public unsafe void Refresh ()
    {
      bool		hid ;
      string		s = "Visible" ;
      hid = *((byte *)_group + 48) != 0 ;
      
      if ( hid )
      {
	s = "Hidden" ;
      }
      Text = GCadLocalizer.Translate(s) ;
      hid = *((byte *)_group + 48) != 0 ;
      // Hidden groups get icon 19, visible ones icon 5.
      int		i = (hid) ? 19 : 5 ;
      ImageIndex = i ;
      SelectedImageIndex = i ;
      // Parent is null while the constructor runs, because the node is not yet in the tree; later
      // calls also update the group's text colour.
      GGroupData	p = Parent as GGroupData ;
      if ( p != null )
      {
	p.Refresh() ;
      }
    }
  }
  /*************************************************************************
  *                                                                       *
  *   class GColorData.                                                   *
  *                                                                       *
  *************************************************************************/
  public class GColorData : GGroupDataBase
  {
    public unsafe GColorData (KOCGroup * group) : base(group)
    {
      try
      {
	Refresh() ;
	ImageIndex = 18 ;				// Palette
	SelectedImageIndex = 18 ;			// Palette
      }
      catch ( Exception )
      {
	Dispose(true) ;
	throw ;
      }
    }
/**************
**
**    Refresh ()
**
**************/
    public unsafe void Refresh ()
    {
      System.Text.StringBuilder		s = new System.Text.StringBuilder() ;
      string 	c = GCadLocalizer.Translate("Color") ;

      s.Append(c) ;
      s.Append(": ") ;
      double	v = *(double *)((byte *)_group + 64) ;
      // A value above 0.999 at offset 64 shows "Default" and no colour; anything lower shows the
      // colour itself.
      int	i = (v > 0.999) ? 1 : 0 ;
      if ( i == 0 )
      {
	Color	clr = GroupColor ;

	if ( clr.IsKnownColor )
	{
          // A known colour prints through Color.ToString, for example "Color [Red]".
          s.Append(clr.ToString()) ;
	}
	else
	{
	  v = *(double *)((byte *)_group + 64) ;
	  // An unknown colour becomes eight hex digits. The first pair is 255 minus 255 times the
	  // offset-64 value, truncated, so 0.5 gives 127, or "7F". The R, G and B of GroupColor
	  // follow.
	  s.Append(((int)(255.0 - v * 255.0)).ToString("X2")) ;
	  s.Append(clr.R.ToString("X2")) ;
	  s.Append(clr.G.ToString("X2")) ;
	  s.Append(clr.B.ToString("X2")) ;
	}
      }
      else
      {
        c = GCadLocalizer.Translate("Default") ;
	s.Append(c) ;
      }
      Text = s.ToString() ;
    }
  }
}
