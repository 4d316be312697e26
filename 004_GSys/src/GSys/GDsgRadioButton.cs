/*
 * A bound radio button for dialog pages. It builds its look from XML, can switch between two
 * pictures or two back colours as it is checked, and links its checked state to a bound data
 * field. UseBindInfo reads the binding options, loads the field to set Checked, and marks the
 * control ready. When it saves, only an enabled and checked button writes its OnChecked text. It
 * writes that text as the whole value, as one character at BindInfo.Position, or, in multi-string
 * mode, by adding and removing items in a delimited list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyveRio;

namespace GSys
{
public class GDsgRadioButton : BindableRadioBase
{
   /// <summary>
   /// Baseline against which Checked is compared for Dirty; in this class only a Ctrl-click changes
   /// it, setting it to false.
   /// </summary>
   private bool _Checked;
   private bool _MultiString;

   private string _MultiDelimiter;
   private bool _Brackets;
   private bool _Quotes;
   private bool _Apostrophes;

   /// <summary>
   /// Indeterminate until the first click sets it to Unchecked; with SaveNotIfDef, saving waits for
   /// that.
   /// </summary>
   private CheckState _InitialCheckState;
   private bool _SaveNotIfDef;
   /// <summary>
   /// Set when the two-picture image list is built; index 0 is the unchecked picture and 1 the
   /// checked one.
   /// </summary>
   private bool _ImageMode2;
   private Color _BackColor;

   public GDsgRadioButton(GXmlElement xml)
   {
      InitInst();
      // The XML is applied after InitInst, so its values override the defaults.
      ExecStateFromXmlDoc(xml);
   }

   public GDsgRadioButton()
   {
      InitInst();
   }

   public override bool Dirty { get {
      return Checked ? !_Checked : _Checked; } }

   /// <summary>
   /// A non-empty t replaces the caption. When bound, a non-null s is saved and the page told to
   /// update, and the save result is returned. When unbound, only the exact text "true" checks the
   /// button, and the result stays true.
   /// </summary>
   public override bool SetValue(double v, string s, string t)
   {
      bool r=true;
      if (t!=null && t.Length>0)  Text=t;
      if (Bound)
      {
	 if (s!=null)
	 {
	    r=SaveString(s);
	    MustUpdate();
	 }
      }
      else
      {
	 if (String.Compare(s,"true")==0)  Checked=true;
      }
      return r;
   }

   public override void ClearControlData()
   {
   }

   public override void Reload()
   {
   }

   protected override void ExecStateFromXmlDoc(GXmlElement inxml)
   {
      base.ExecStateFromXmlDoc(inxml);
      // Two-picture mode needs both names; the new list receives the unchecked picture first, then
      // the checked one.
      if (_picnam!=null && _picnamChecked!=null)
      {
	 ImageList=new ImageList();
	 if (_pictureSize!=null)
	 {
	    // Each side is clamped to the range 0 to 256: a width of 300 becomes 256, and -5 becomes
	    // 0.
	    int c=_pictureSize.W;
	    int j;
	    if (c>0)  j=c<256 ? c : 256;  else  j=0;
	    int i= j;
	    int c1= _pictureSize.H;
	    int j1;
	    if (c1>0)  j1=c1<256 ? c1 : 256;  else  j1=0;
	    int i1= j1;
	    Size sz=new Size(i, i1);
	    ImageList.ImageSize=sz;
	 }
         ImageList.ColorDepth=ColorDepth.Depth32Bit;
	 Image im1;
         // Without PictureSize in the XML, the images are scaled to the image list's default size.
         int w= _pictureSize!=null ? _pictureSize.W : ImageList.ImageSize.Width;
         int h= _pictureSize!=null ? _pictureSize.H : ImageList.ImageSize.Height;
         im1=Module1.GetDbsManager().GetScaledImage(_picnam, w, h);
	 if (im1!=null)  ImageList.Images.Add(im1);
	 Image im2;
         im2=Module1.GetDbsManager().GetScaledImage(_picnamChecked, w, h);
	 if (im2!=null)  ImageList.Images.Add(im2);
	 ImageIndex=0;
	 _ImageMode2=true;
      }
      if (!_BackColorChecked.IsEmpty)
      {
	 // Keeps the normal back colour so it can be restored when the button is unchecked.
	 _BackColor=BackColor;
      }
      DsgData.StateFromXmlDoc(inxml);
   }

   protected override void ExecStateToXmlDoc(GXmlElement inxml,
      NumberFormat fmt)
   {
      // Design data is written before the base visual state, the reverse of the order used when
      // loading.
      DsgData.StateToXmlDoc(inxml, fmt);
      base.ExecStateToXmlDoc(inxml, fmt);
   }

   public override bool PreProcessMessage(ref Message m)
   {
      // The module's filter sees the message first; the base gets it only if the filter did not
      // take it.
      bool r=Module1.FilterEnterKey(ref m);
      if (!r)  r=base.PreProcessMessage(ref m);
      return r;
   }

   public override void UseBindInfo(GXmlElement bixml)
   {
      // A null element only unchecks. Otherwise the options are read with defaults such as a comma
      // delimiter and UpdImm true. In both cases the bound field is loaded afterwards, so a stored
      // value overrides the Checked attribute.
      if (bixml==null)  Checked=false;
      else
      {
	 Checked=bixml.GetBoolAttr("Checked", false);
	 _MultiString=bixml.GetBoolAttr("MultiString", false);
	 _MultiDelimiter=bixml.GetDelimiter("MultiDelimiter",",");
	 _Brackets=bixml.GetBoolAttr("Brackets", false);
	 _Quotes=bixml.GetBoolAttr("Quotes", false);
	 _Apostrophes=bixml.GetBoolAttr("Apostrophes", false);
         UpdImm=bixml.GetBoolAttr("UpdImm", true);
	 _SaveNotIfDef=bixml.GetBoolAttr("SaveNotIfDef", false);
	 _InitialCheckState=CheckState.Indeterminate;
      }
      LoadBoundData();
      Ready=true;
   }

   /// <summary>
   /// Mirror of SaveBoundData: checked when the bound field holds the OnChecked text.
   /// </summary>
   public override void LoadBoundData()
   {
   	GSysString s = LoadString();
   	GXmlElement xml = FindInBindInfo("OnChecked");
   	if (s != null && xml != null)
   	{
   		s.XmlTrim();
   		Checked = GSysString.AreEqual(s, new GSysString(xml.InText));
   	}
   }

   public override bool SaveBoundData()
   {
      bool r=false;
      // Unchecked or disabled buttons leave the field alone and return false.
      if (Enabled && Checked)
      {
	 int p=BindInfo.Position;
	 GXmlElement ox=FindInBindInfo("OnChecked");
	 if (ox!=null)
	 {
	    if (_MultiString)
	    {
	       GSysString n, a;
	       GSysStringSplit sp;
	       n=new GSysString("Add");
	       a=new GSysString("Remove");
	       GSysString os=LoadString();
	       sp=new GSysStringSplit(_MultiDelimiter, _Brackets, _Quotes, _Apostrophes);
	       // The current field value is split using the configured delimiter and bracket, quote
	       // and apostrophe options.
	       if (os!=null && os.LenNot0())  sp.Split(os);
	       // At position 0, each Add or Remove child of OnChecked is applied to the list in order.
	       // Any other position replaces item p with the OnChecked text.
	       if (p==0)
	       {
		  uint k2=(uint)ox.Childs;
		  for (uint k1=1; k1<=k2; k1++)
		  {
		     GXmlElement ox2=ox.get_XmlEleAt(k1);
		     if (ox2!=null)
		     {
			GSysString n2=ox2.Name;
			{
			   if (GSysString.AreEqual(n2, a))
			   {
			      sp.Remove(ox2.InText);
			   }
			   else if (GSysString.AreEqual(n2, n))
			   {
			      sp.Add(ox2.InText);
			   }
			}
		     }
		  }
	       }
	       else
		  sp.ReplaceAtn(p, ox.InText);
	       // A list with no non-empty items is cleared, so an empty string is saved.
	       if (sp.CountNotEmpty()==0)  sp.Clear();
	       String s2=sp.ToString();
	       r=SaveString(s2);
	    }
	    else
	    {
	       String s1=ox.InText;
	       if (s1!=null)
	       {
		  GSysString s=new GSysString(s1);
		  // In positional mode only the first character of OnChecked is written (a space if it is
		  // empty), so "Yes" writes "Y". The stored value has its wrappers stripped before the
		  // character is set.
		  if (p>0)
		  {
		     String s2;
		     if (s1.Length==0)  s2=" ";  else  s2=s1.Substring(0,1);
		     s=LoadString();
		     if (s==null)  s=new GSysString();
		     else
		     {
			if (_Quotes)  s.RemQuotes();
			if (_Apostrophes)  s.RemApos();
			if (_Brackets)  s.RemBrackets();
		     }
		     s.SetNthChar((uint)p, s2);
		  }
		  // A value of only spaces is cleared; otherwise the wrappers are added back in the
		  // reverse order of their removal.
		  uint k=s.TrimSpaLen();
		  if (k==0)  s.ClearChars();
		  else if (k>0)
		  {
		     if (_Brackets)  s.AddBrackets();
		     if (_Apostrophes)  s.AddApos();
		     if (_Quotes)  s.AddQuotes();
		  }
	          // With SaveNotIfDef, the value is written only after a click has set the state to
	          // Unchecked.
	          if (_SaveNotIfDef)
		  {
		     if (_InitialCheckState==CheckState.Unchecked)
		     {
		        r=SaveString(s.Value);
			_InitialCheckState=CheckState.Unchecked;
		     }
		  }
		  else
		  {
		     r=SaveString(s.Value);
		  }
	       }
	    }
	 }
      }
      return r;
   }

   protected override void OnClick(EventArgs ea)
   {
      // Ctrl-click unchecks the button and resets the Dirty baseline. Every click marks the state
      // as user-set, for SaveNotIfDef.
      if (CtrlDown)
      {
	 Checked=_Checked=false;
      }
      _InitialCheckState=CheckState.Unchecked;
      if (DialogPage != null)
        DialogPage.AssertIsFocusPage(false);
      base.OnClick(ea);
   }

   protected override void OnMouseDown(MouseEventArgs ea)
   {
      // When the click brings a page into focus, Checked is toggled along with the focus change.
      if (SelectThisControl())
      {
	 Checked=Checked ? false : true;
      }
      base.OnMouseDown(ea);
   }

   protected override void OnCheckedChanged(EventArgs ea)
   {
      // Each change asks the page to update, then switches the image index or back colour to
      // match.
      MustUpdate();
      if (_ImageMode2)
      {
	 int i = Checked ? 1 : 0;
	 ImageIndex=i;
      }
      if (!_BackColorChecked.IsEmpty)
      {
	 BackColor= Checked ? _BackColorChecked : _BackColor;
      }
      base.OnCheckedChanged(ea);
   }

   protected override void OnKeyDown(KeyEventArgs ea)
   {
       // The Execute key is also passed to the page, which must be set.
       if (ea.KeyCode==Keys.Execute)  DialogPage.HandleKeyDown(ea);
      base.OnKeyDown(ea);
   }

   private void InitInst()
   {
      UpdImm=true;
      _InitialCheckState=CheckState.Indeterminate;
   }

}//class GDsgRadioButton
}//namespace
