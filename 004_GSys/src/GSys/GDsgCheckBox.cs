/*
 * Implements the designer check box, which reads its look from XML and binds its checked state to
 * a data field. Construction runs InitInst and, when given an element, ExecStateFromXmlDoc. After
 * the base parsing, that method builds a two-image list from the unchecked and checked pictures
 * and remembers the unchecked back colour. UseBindInfo reads the binding options and calls
 * LoadBoundData, which sets Checked when the field text equals the OnChecked text. SaveBoundData
 * works the other way, writing the OnChecked or OnUnchecked text, either whole, as one item of a
 * delimited list, or as one character of the field. OnCheckedChanged keeps the image, back colour
 * and page update in step with the state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace GSys
{
   public partial class GDsgCheckBox : BindableCheckBoxBase
   {
      /// <summary>
      /// Base constructors have already created DsgData, which ExecStateFromXmlDoc uses at its end;
      /// on failure the control is disposed and the exception rethrown.
      /// </summary>
      public GDsgCheckBox(GXmlElement xml)
         : base()
      {
         try
         {
            InitInst();
            ExecStateFromXmlDoc(xml);
         }
         catch
         {
            base.Dispose(true);
            throw;
         }
      }

      public GDsgCheckBox()
         : base()
      {
         try
         {
            InitInst();
         }
         catch
         {
            base.Dispose(true);
            throw;
         }
      }


      /// <summary>
      /// Unbound, only the exact case-sensitive strings true and false change Checked, so True or
      /// null leave it alone. Bound, a non-null s is saved and the page is told to update. A
      /// non-empty t replaces the caption in both cases. The result is false only when a bound save
      /// fails.
      /// </summary>
      public override bool SetValue(double v, string s, string t)
      {
         bool ok = true;
         if (t != null && t.Length > 0) this.Text = t;
         if (Bound)
         {
            if (s != null)
            {
               ok = SaveString(s);
               MustUpdate();
            }
         }
         else
         {
            if (string.Compare(s, "true") == 0) 
               this.Checked = true;
            else if (string.Compare(s, "false") == 0)
               this.Checked = false;
         }
         return ok;
      }

      public override void Reload()
      { 
      }

      // ================== protected ============
      protected override void ExecStateFromXmlDoc(GXmlElement inxml)
      {
         base.ExecStateFromXmlDoc(inxml);
         // Image mode needs both picture names; with only one named, whatever image the base parse
         // set stays in place.
         if (_picnam != null && _picnamChecked != null)
         {
            base.ImageList = new ImageList();

            GSize siz = _pictureSize;
            // Each side is clamped into 0 to 256. For example, W 300 and H 40 give an image list
            // size of 256 by 40.
            if (siz != null)
            {
               int h, w;
               int h1 = siz.H;
               if (h1 <= 0) h = 0;
               else if (h1 >= 256) h = 256;
               else h = h1;
               int w1 = _pictureSize.W;
               if (w1 <= 0) w = 0;
               else if (w1 >= 256) w = 256;
               else w = w1;
               Size sz = new Size(w, h);
               ImageList.ImageSize = sz;
            }

            ImageList.ColorDepth = ColorDepth.Depth32Bit;
            Image pic;

            // Scaling uses the unclamped size, or the image list size when no size is given.
            int pw = siz != null ? siz.W : ImageList.ImageSize.Width;
            int ph = siz != null ? siz.H : ImageList.ImageSize.Height;
            pic = Module1.GetDbsManager()
                        .GetScaledImage(_picnam, pw, ph);
            if (pic != null) ImageList.Images.Add(pic);
            pic = Module1.GetDbsManager()
                        .GetScaledImage(_picnamChecked, pw, ph);
            if (pic != null) ImageList.Images.Add(pic);

            // Index 0 holds the unchecked picture and index 1 the checked one; _ImageMode2 makes
            // OnCheckedChanged switch between them.
            this.ImageIndex = 0;
            _ImageMode2 = true;
         }
         // The colour in effect after parsing is kept as the unchecked colour, so OnCheckedChanged
         // can restore it.
         if (!_BackColorChecked.IsEmpty)
         {
            Color c = this.BackColor;
            _BackColor = c;
         }

         // Design data is read last, after the base parse and the image handling.
         DsgData.StateFromXmlDoc(inxml);
      }


      protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
      {
         // Writes the design data first, then the control state through the base.
         DsgData.StateToXmlDoc(inxml, fmt);
         base.ExecStateToXmlDoc(inxml, fmt);
      }

      public override bool PreProcessMessage(ref Message m)
      {
         // FilterEnterKey gets the first chance at the message; when it reports true, the base is
         // not consulted.
         bool mokay = Module1.FilterEnterKey(ref m);
         if (!mokay) mokay = base.PreProcessMessage(ref m);
         return mokay;
      }
      /// <summary>
      /// A null element only clears the check, and the binding options keep their previous values.
      /// Otherwise each option is read with its default, with UpdImm defaulting to true. Either way
      /// the field is loaded afterwards, which can override the Checked attribute.
      /// </summary>
      public override void UseBindInfo(GXmlElement bixml)
      {
         if (bixml == null)
         {
            CheckState = CheckState.Unchecked;
         }
         else
         {
            if (bixml.GetBoolAttr("Checked", false))
               CheckState = CheckState.Checked;
            else
               CheckState = CheckState.Unchecked;
            _MultiString = bixml.GetBoolAttr("MultiString", false);
            _MultiDelimiter = bixml.GetDelimiter("MultiDelimiter", null);
            _Sorted = bixml.GetBoolAttr("Sorted", false);
            _Brackets = bixml.GetBoolAttr("Brackets", false);
            _Quotes = bixml.GetBoolAttr("Quotes", false);
            _Apostrophes = bixml.GetBoolAttr("Apostrophes", false);
            UpdImm = bixml.GetBoolAttr("UpdImm", true);
            _SaveNotIfDef = bixml.GetBoolAttr("SaveNotIfDef", false);
            // Indeterminate marks the initial state as unknown for the SaveNotIfDef comparison in
            // SaveBoundData.
            _InitialCheckState = CheckState.Indeterminate;
            _InitialString = null;
         }
         LoadBoundData();
      }
      /// <summary>
      /// Mirror of SaveBoundData: checked when the bound field holds the OnChecked text.
      /// </summary>
      public override void LoadBoundData()
      {
      	GSysString s = LoadString();
      	GXmlElement xml = FindInBindInfo("OnChecked");
      	// When the field cannot be read or there is no OnChecked node, Checked is left unchanged.
      	if (s != null && xml != null)
      	{
      		s.XmlTrim();
      		Checked = GSysString.AreEqual(s, new GSysString(xml.InText));
      	}
      }

      public override bool SaveBoundData()
      {
         GSysString s;
         GSysStringSplit strsplit;
         GXmlElement xml = null;
         string ts;
         bool okay = true;

         // A disabled control saves nothing and returns true. An Indeterminate state matches
         // neither node, so it saves nothing either.
         if (Enabled)
         {
            if (CheckState == CheckState.Checked)
               xml = FindInBindInfo("OnChecked");
            else if (CheckState == CheckState.Unchecked)
               xml = FindInBindInfo("OnUnchecked");

            if (xml != null)
            {
               // Position 0 selects whole-value handling; a positive value picks one list item or
               // one character.
               int ftn = BindInfo.Position;

               // For date fields, a value starting with a space gets apostrophes; the flag is also
               // handed to the splitter.
               bool apoiffirsta = this.DscObj.DscObjectType() == GSysDscType.DscObjDate;
               s = LoadString();
               // An unreadable field is treated as empty text.
               if (s == null) s = new GSysString();
               if (_MultiString)
               {
                  string t;
                  strsplit = new GSysStringSplit(
                     _MultiDelimiter,
                     _Brackets, _Quotes, _Apostrophes, _Sorted);
                  strsplit.AposIfFirstIsSpa = apoiffirsta;
                  if (s.LenNot0()) strsplit.Split(s);

                  // With no position, the Add and Remove children are applied to the split list in
                  // document order.
                  if (ftn == 0)
                  {
                     int z = xml.Childs;
                     for (UInt32 i = 1;
                          i <= z;
                          i++)
                     {
                        GXmlElement xe = xml.get_XmlEleAt(i);
                        if (xe != null)
                        {
                           GSysString n = xe.Name;
                           if (GSysString.AreEqual(n, new GSysString("Remove")))
                           {
                              strsplit.Remove(xe.InText);
                           }
                           else if (GSysString.AreEqual(n, new GSysString("Add")))
                           {
                              strsplit.Add(xe.InText);
                           }
                        }
                     }
                     t = strsplit.ToString(false);
                  } // if (ftn == 0)
                  else
                  {
                     // With a position, that list item is replaced by the node text.
                     strsplit.ReplaceAtn(ftn, xml.InText);
                     t = strsplit.ToString(true);
                  }
                  s = new GSysString(t);
               } // if (_MultiString)
               else
               {
                  ts = xml.InText;
                  if (ts != null)
                  {
                     string tss;
                     // With a position, only that one character is replaced, by the first
                     // character of the node text or by a space when the text is empty. Existing
                     // quotes, apostrophes and brackets are stripped first.
                     if (ftn > 0)
                     {
                        if (ts.Length == 0) tss = " ";
                        else tss = ts.Substring(0, 1);

                        s.RemQuotes();
                        s.RemApos();
                        s.RemBrackets();
                        s.SetNthChar((UInt32)ftn, tss);
                     }
                     else s = new GSysString(ts);
                     // After TrimRight, the first character is compared with 32, the space code.
                     s.TrimRight(); bool firstisspace = 32u == s.FirstChar();

                     // Wrappers are added in the order brackets, apostrophes, quotes.
                     if (_Brackets) s.AddBrackets();
                     if (_Apostrophes || (firstisspace && apoiffirsta)) s.AddApos();

                     if (_Quotes) s.AddQuotes();
                  }
               }
               // With SaveNotIfDef, a save happens only when the state differs from
               // _InitialCheckState, which is then reset to Indeterminate. Starting from
               // Indeterminate, any checked or unchecked state qualifies.
               if (_SaveNotIfDef)
               {
                  if (_InitialCheckState != CheckState)
                  {
                     okay = SaveString(s.Value);
                     _InitialCheckState = CheckState.Indeterminate;
                  }
               }
               else
               {
                  okay = SaveString(s.Value);
               }
            } // if (xml != null)
         } // if (Enabled)
         return okay;
      }


      //================ events and methods =====================

      protected override void OnMouseDown(MouseEventArgs ea)
      {

         // If this click moved focus to the page, the state is flipped here before the base
         // handles the click. Checked is true for Indeterminate, so that case becomes Unchecked.
         bool cis = SelectThisControl();
         if (cis)
         {
            CheckState cs = Checked ? CheckState.Unchecked : CheckState.Checked;
            CheckState = cs;
         }
         base.OnMouseDown(ea);
      }

      protected override void OnHelpRequested(HelpEventArgs ea)
      {
         // Handled is set from whether help was shown for the control.
         ea.Handled = ShowHelpForControl();
         base.OnHelpRequested(ea);
      }
      protected override void OnEnter(EventArgs ea)
      {
         SelectThisControl();
         base.OnEnter(ea);
      }
      protected override void OnCheckedChanged(EventArgs ea)
      {     
         // Every change notifies the page first, then updates the image and colour.
         MustUpdate();

         if (_ImageMode2)
         {
            int ii = Checked ? 1 : 0; // 0 = unchecked, 1 = checked
            ImageIndex = ii;
         }
         if (!_BackColorChecked.IsEmpty)
         {
         	Color c = Checked ? _BackColorChecked : _BackColor;
         	BackColor = c;
         }
         base.OnCheckedChanged(ea);
      }
                
      protected override void OnKeyDown(KeyEventArgs ea)
      {
      	// The Execute key goes to the page handler, and the base still receives it afterwards.
      	if (ea.KeyCode == Keys.Execute)
      	{ 
      		DialogPage.HandleKeyDown(ea);
      	}
        base.OnKeyDown(ea);
      }

      bool _MultiString;
      string _MultiDelimiter;
      bool _Sorted, _Brackets, _Quotes, _Apostrophes;

      /// <summary>
      /// Compared with CheckState by SaveBoundData when SaveNotIfDef is set.
      /// </summary>
      CheckState _InitialCheckState;
      string _InitialString;
      bool _sIsValid;
      bool _SaveNotIfDef, _ImageMode2;
      Color _BackColor;

      /// <summary>
      /// Turns UpdImm on, unlike the base default, before any bind info is read.
      /// </summary>
      private void InitInst()
      {
         _sIsValid = false;
         UpdImm = true;
         _SaveNotIfDef = false;
         _InitialCheckState = CheckState.Indeterminate;
         _InitialString = null;
      }
   }
}
