//////////////////////////////////////////////////////////////////////

namespace GSys
{
	/// <summary>
	/// Default IDBsMgr. Most lookups return an empty string, null, zero or a new GSysString, the
	/// saves do nothing, and the name resolvers return their input unchanged. Subclasses override
	/// only the services they actually provide.
	/// </summary>
	public abstract class GDBsMgr : Drareno.Services.IDBsMgr
	{
//-----------------------------------
		public GDBsMgr()
		{
			// Constructing any instance stores it in Svg.SvgObject.DBsMgr, replacing the manager
			// set by an earlier construction.
			Svg.SvgObject.DBsMgr = this;
		}
//-----------------------------------
		public virtual string ActiveLanIdS {get {return GLanString.ActiveLanIdS;}}

//-----------------------------------
	public virtual string LoadSysStr(string gn)
	{
		// Gives an empty string, while LoadSysStringFromDBs further down gives null, so callers of
		// the two see different empty results.
		return "";
	}
//-----------------------------------------
	public virtual GSysString LoadGSysStr(string gn)
	{
		// By default a new GSysString object is returned, never null.
		return new GSysString();
	}
//-----------------------------------
	public virtual GSysString LoadGSysStr(GSysString gn)
	{
		return new GSysString();
	}
//-----------------------------------
	public virtual void SaveSysStr(string gn, string s)
	{
	}
//-----------------------------------
	public virtual void SaveSysStr(GSysString gn, string s)
	{
	}
//-----------------------------------
	public virtual System.Drawing.Image GetImage(string gn)
	{
		// Image, picture and SVG lookups return null by default, so callers must cope with a
		// missing result.
		return null;
	}
//-----------------------------------------
	public virtual System.Drawing.Image GetImage(GSysString gn)
	{
		return null;
	}
//-----------------------------------
	public virtual System.Drawing.Image GetScaledImage(string gn, int w, int h)
	{
		return null;
	}
//-----------------------------------------
	public virtual System.Drawing.Image GetScaledImage(GSysString gn, int w, int h)
	{
		return null;
	}
//-----------------------------------
	public virtual object GetPicture(string gn)
	{
		return null;
	}
//-----------------------------------------
	public virtual object GetPicture(GSysString gn)
	{
		return null;
	}
	//-----------------------------------
	public virtual GXmlElement GetSVGXml(string gn)
	{
		return null;
	}
//-----------------------------------------
	public virtual GXmlElement GetSVGXml(GSysString gn)
	{
		return null;
	}
//-----------------------------------
	public virtual GXmlElement GetXml(string ggn, string ngn)
	{
		return null;
	}
//-----------------------------------------
	public virtual GXmlElement GetXml(GSysString ggn, GSysString ngn)
	{
		return null;
	}
//-----------------------------------
	public virtual GXmlElement GetMessageBoxText(string gn)
	{
		return null;
	}
//-----------------------------------
	public virtual GXmlElement LoadLanguageXml(string gn, string ngn)
	{
		return null;
	}
//-----------------------------------
	public virtual string DoubleToString(int inun, double inv, int inp)
	{
		return "";
	}
//-----------------------------------------
		public virtual bool EvaluateBoolXpr(string gvar, string gxpr, out bool res)
		{
			// Both the return and res are false: the expression is reported as not evaluated, not
			// as evaluating to false.
			res = false;
			return false;
		}
//-----------------------------------------
		public virtual bool IsEnumOfStrings(string gs)
		{
			return false;
		}
//-----------------------------------------
		public virtual  double ParseExpr(string gs, out int p, out bool ok)
		{
			// ok=false and p=0 report that nothing was parsed; the 0.0 returned carries no meaning
			// while ok is false.
			p = 0;
			ok = false;
			return 0.0;
		}
//-----------------------------------------
		public virtual  double ParseNumber(string gs, out int p, out bool ok)
		{
			p = 0;
			ok = false;
			return 0.0;
		}
//-----------------------------------------
		public virtual string GetStatusVariable(string gn, out bool ok, out double v)
		{
			// Reports the variable as not found: ok false, v 0.0, and an empty string.
			ok = false;
			v = 0.0;
			return "";
		}
//-----------------------------------------
		public virtual string SubstituteLogicalName(string ln, out bool ok)
		{
			// The logical name comes back unchanged with ok=false, so callers can use the result
			// whether or not a substitution was made.
			ok = false;
			return ln;
		}

//-----------------------------------
	public virtual string ResolveName(string gn)
	{
		// Returns the name as given.
		return gn;
	}
//-----------------------------------------
	public virtual GDsgTable NewDsgTable(GXmlElement xml)
	{
		// No designer table or menu text box is built by default; callers get null.
		return null;
	}
//-----------------------------------------
	public virtual GDsgMenuTextBox NewDsgMenuTextBox(GXmlElement xml)
	{
		return null;
	}
//-----------------------------------
		public virtual uint CreateXmlItemList(GSysString gn, string s, bool a)
		{
			// The list builders return 0 and create nothing unless overridden.
			return 0;
		}
		public virtual uint CreateXmlItemList(GSysString gn, string s)
		{
			return 0;
		}
		public virtual uint CreateXmlPictureList(GSysString gn, string s)
		{
			return 0;
		}
		public virtual uint CreatePrintersItemList(GSysString gn)
		{
			return 0;
		}
		public virtual uint CreateXmlPopupList(GSysString gn, string s)
		{
			return 0;
		}
		public virtual string LoadSysStringFromDBs(string s)
		{
			return null;
		}
		/// <summary>
		/// Saving does nothing unless overridden.
		/// </summary>
		public virtual void SaveSysStringToDBs(string a, string b)
		{
		}
		public virtual System.Drawing.Image LoadImgFromDBs(string a)
		{
			return null;
		}
		public virtual void SaveImgToDBs(string n, System.Drawing.Image img)
		{
		}
	}
}
