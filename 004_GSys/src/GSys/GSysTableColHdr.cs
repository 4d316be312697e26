/*
 * Holds one table column's header settings and writes them into an XML element: caption,
 * visibility, width, alignments, decimal-point position, position and units. Both constructors
 * start from InitInst defaults, and the element constructor then loads state only when an element
 * is supplied. Writing walks the element's existing attributes by 1-based index and maps each to
 * an IdAttr code through GetXmlAttr. It overwrites the values of codes it knows and never adds
 * attributes, so the element decides which fields get stored. StateFromXmlDoc and StateToXmlDoc
 * are overridable entry points that delegate to the protected Exec methods.
 */
using System.Runtime.InteropServices;
namespace GSys
{
    public partial class GSysTableColHdr :IXmlFormatted
        {
            
         private enum  IdProp {
             Caption = 1,
         } // IdProp
         
         /// <summary>
         /// Codes that GetXmlAttr returns for attribute names; the switch below casts that code
         /// straight to this enum, so these numbers have to match it.
         /// </summary>
         private enum IdAttr {
           Dsc = 1,
           RdO = 2,
           Visible = 3,
           CaptionAlign = 4,    
           ContentAlign = 5,
           Width = 6,
           DcPtPos = 7,
           IsName   = 8,
           Units = 9,
           Pos = 10,
       }
       
          /// <summary>
          /// InitInst runs first, so a null element gives a header holding only the defaults.
          /// </summary>
          public   GSysTableColHdr( GXmlElement xml ) {
             this.InitInst( );
             if ( xml  != null ) {
                 this.ExecStateFromXmlDoc( xml );
              }
        }
        
        public      GSysTableColHdr(  ) {
           this.InitInst();
        }
    
        public virtual void StateFromXmlDoc( GXmlElement inxml ){
           this.ExecStateFromXmlDoc( inxml );
         }
        public virtual void StateToXmlDoc( GXmlElement inxml , NumberFormat fmt ) {
             this.ExecStateToXmlDoc( inxml ,  fmt );
         }
       
        protected         virtual void  ExecStateToXmlDoc(   GXmlElement   inxml ,  NumberFormat  fmt   ){
            System.String s ;
            GSys.GSysString t;
            System.String u;
            GSys.GSysString v ;
            System.UInt32 n ;
            int a;
            // An element whose RdO attribute reads true is left untouched: the count is forced to
            // 0 and the loop below never runs.
            if (inxml.GetBoolAttr("RdO" , false ))
				a = 0x0;
			else
				a = inxml.Attrs;
                    // Attribute indexes run from 1 up to Attrs; ids Dsc and RdO and any unmatched
                    // code fall through the switch with their value unchanged.
                    n = 1u;
				if (1u <= (uint)a)
				{
					do
					{
                                System.Int32 i;
                                System.Int32 vl;
                                switch ((IdAttr)this.GetXmlAttr(inxml, (int)n)) {
                                  case IdAttr.Visible:
                                    // Booleans are written as Yes or No.
                                    if (this._Visible)
					inxml.SetNthAttrVal((int)n, "Yes");
				else
					inxml.SetNthAttrVal((int)n, "No");
                                        break;
                                  case IdAttr.CaptionAlign:
                                        // Alignments are written as the enum name, such as Near,
                                        // Center or Far.
                                        s = _CaptionAlign.ToString();
                                        inxml.SetNthAttrVal( ((System.Int32 )(n )),  s );
                                        break;
                                  case IdAttr.ContentAlign: 
                                        u = _ContentAlign.ToString();
                                        inxml.SetNthAttrVal( (int)n ,  u );
                                        break;
                                  case IdAttr.Width:
                                        System.Single w = this._Width;
                                        t = new GSysString();
                                        // The float width is truncated to an integer before
                                        // formatting, so 99.7 is written as 99.
                                        t.FormatAt(1u, ((System.Int32)(w)), 0u, false);
                                        inxml.SetNthAttrVal((int)n, t.Value);
                                        break;
                                  case IdAttr.DcPtPos:
                                        i = this._DcPtPos;
                                        v = new GSysString();
                                        v.FormatAt(1u, i, 0u, false);
                                        inxml.SetNthAttrVal((int)n, v.Value);
                                        break;
                                  case IdAttr.Pos:
                                        vl = this._Pos;
                                        t = new GSysString();
                                        t.FormatAt(1u, vl, 0u, false);
                                        inxml.SetNthAttrVal((int)n, t.Value);
                                        break;
                                  case IdAttr.IsName:
                                        if (this._IsName)
					inxml.SetNthAttrVal((int)n, "Yes");
				else
					inxml.SetNthAttrVal((int)n, "No");
                                        break;
                                  case IdAttr.Units:
                                        AllUnits un = this._Units;
                                        // Units are written in the text form produced by
                                        // NumberFormat.UnitsToString.
                                        s = GSys.NumberFormat.UnitsToString(un);
                                        inxml.SetNthAttrVal((int)n, s);
                                        break;                                   
			        }
                    n++;
				}
				while (n <= (uint)a);
		}
         }
         
            /// <summary>
            /// Returns the value of attribute n and reports its id code through a. A code of 0
            /// returns null, and a null value for a known code also sets *a to 0, so callers can
            /// test *a alone; a has to point to writable memory.
            /// </summary>
            private unsafe GSysString   GetNthAttr(   GXmlElement x , System.Int32 n, System.Int32* a){
              GSysString v = null;
              int l = this.GetXmlAttr(x, n);
              *a = ((System.Int32 )(l));
              if (0 == ((System.Int32 )(l))) return v;
              v = x.NthAttrValue(n);
              if (v == null) *a = 0;
              return v;
         } // GetNthAttr
        
        /// <summary>
        /// Defaults shared by both constructors: visible, width 100, DcPtPos 5, caption text
        /// Caption centered, content near-aligned, zero decimal digits. _IsName and _Pos keep the
        /// field defaults false and 0.
        /// </summary>
        unsafe private void InitInst() {
            this._DecimalDigits = 0;
            this._Visible = true;
            this._Width = 100f;
            this._DcPtPos = 5;
            // Units start from the global units record, whose first int is read as an AllUnits
            // value.
            KAllUnits* a = Module1.GblUnits( );
            this._Units = ( AllUnits)( *(int*)a);
            this._Caption = "Caption";
            this._CaptionAlign = System.Drawing.StringAlignment.Center;
            this._ContentAlign = System.Drawing.StringAlignment.Near;
        }
        
        public System.Int32 DecimalDigits {
            get {
                        return this._DecimalDigits;
            }
            set { 
                this._DecimalDigits = value;
            }
        } // DecimalDigits
        public System.Boolean IsVisible {
            // MarshalAs U1 makes interop callers see the bool as a one-byte value, in both the
            // getter and the setter.
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                    return this._Visible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                    this._Visible = value;
                    return ;
            }
        } // IsVisible
        public System.Single Width {
            get {
                    return this._Width;
            }
            set {
                this._Width = value;
            }
        } // Width
        public AllUnits Units {
            get {
                return this._Units;
            }
            set {
                    this._Units = value;
                    return ;
            }
        } // Units
        public System.Int32 DcPtPos {
            get {
                return this._DcPtPos;
            }
            set {
                this._DcPtPos = value;
            }
        } // DcPtPos
        public System.Int32 Pos {
               get {
                           return this._Pos;
               }
               set {
                   this._Pos  = value;
               }
        } // Pos
        
      
          /// <summary>
          /// Read-only here; the caption text is changed through the public _Caption field.
          /// </summary>
          public System.String Caption {
            get {
                return this._Caption;
            }
        } // Caption
        
       
        /// <summary>
        /// These four fields are public, so callers can set them directly without going through a
        /// property.
        /// </summary>
        public System.String _Caption;
        public bool _IsName ;
        public  System.Drawing.StringAlignment _CaptionAlign;
        public   System.Drawing.StringAlignment _ContentAlign;
        
        private int _DecimalDigits;
        private bool _Visible ;
        private float _Width;
        private AllUnits _Units;
        private int _DcPtPos ;
        private int _Pos;
    } // GSysTableColHdr
}
