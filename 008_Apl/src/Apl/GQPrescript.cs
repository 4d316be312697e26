/*
 * Loads XML definition data and answers lookups on it. GQPrescript parses the XML text returned
 * for a KQName, keeps its QPrescript element and walks its KField children with a 1-based cursor
 * (Init, More, Current, Next). GQCatalogue resolves a catalogue entry's id from its k4 value, and
 * GQKeyDef reads the type, length and catalogue reference of one KField. GIWin32Wnd wraps a native
 * window handle as an IWin32Window, and GUIs uses it to pick the owner window between that native
 * window and the main form.
 */
using System;
using DBs;
using GSys;
using System.Windows.Forms;
using System.Xml;

namespace Apl
{

	public class GQPrescript
	{

		#region GQPrescript

		GXmlElement _qPrescript;
		/// <summary>
		/// _current is the 1-based child position used by Current; _ll is the child count captured
		/// at construction and is never refreshed.
		/// </summary>
		UInt32 _current, _ll;

		public unsafe GQPrescript(KQName *prsnam)
		{
			InitInst(prsnam);
		}

		#endregion

		#region Is - Has

		public bool IsOk(){return _qPrescript != null;}

		/// <summary>
		/// Gibt die evatis-id's zurück
		/// <returns>
		/// <KField KF_Index="31" KF_String="K2130" Fieldwert="710FA5332BB4062AFC729FC700027708" IsId="1">...</KField>
		/// </returns>
		/// </summary>
		public GXmlElement GetEvaId()
		{
			GXmlElement idK;
			UInt32 i;
			GSysString wert;
			Int32 w;
			UInt32 c;
			GXmlElement ele;
			XmlElement root;

			GXmlDocument doc = new GXmlDocument();
			root = doc.InitRoot();
			// Only direct children are scanned, with 1-based indexes up to Childs. A missing
			// QPrescript still yields an empty root rather than null.
			if ((ele = _qPrescript) != null) 
			{
				c = (uint)ele.Childs;
				for (i = 1; i <= c; i++) 
				{ 
					if ((idK = _qPrescript.get_XmlEleAt(i)) != null && idK.Name.Equals("KField"))
					{
						// The IsId value must be exactly "1". For example, IsId="0" or a missing
						// IsId leaves the field out.
						wert = idK.GetSAttr("IsId"); w = ((wert != null) && wert.LenNot0()) ? 1 : 0;
						if (w != 0 && wert.Equals("1"))
						{
							// ImportNode copies the field into the new document so it can be
							// appended to that document's root.
							XmlNode nod = doc.ImportNode(idK);
							root.AppendChild(nod);
						}
					}
				}
			}
			return new GXmlElement(root);
		}

		/// <summary>
		/// Test, ob der Prescript einen K2001 hat
		/// </summary>
		/// <returns></returns>
		public bool Has2001()
		{
			GSysString wert;
			bool hasKup = false;
			// Without a loaded prescript the cursor is left untouched and the result is false.
			if (_qPrescript == null) return hasKup;
			Init();
			// This reuses the shared cursor, so any iteration a caller has in progress is reset by
			// Init. The loop visits every child even after a match.
			while (More())
			{
				if (!hasKup)
				{
					GXmlElement sub = Current();
					if (sub != null && (wert = sub.GetSAttr("KF_String")) != null && wert.LenNot0() && wert.Equals("K2001")) hasKup = true;
				}
				Next();
			}
			return hasKup;
		}

		#endregion

		#region Access

		/// <summary>
		/// The cursor starts at 1 because get_XmlEleAt is used with 1-based indexes throughout. If
		/// nothing was loaded, _current stays 0 and More returns false.
		/// </summary>
		public virtual void Init()
		{
			if (_qPrescript != null) _current = 1;
		}

		/// <summary>
		/// With 3 children, _current values 1, 2 and 3 are valid; once Next raises it to 4, More
		/// returns false.
		/// </summary>
		public bool More()
		{
			UInt32 ll = _ll;
			return (ll > 0 && _current <= ll);
		}

		public void Next()
		{
			_current++;
		}

		public GXmlElement Current()
		{
			GXmlElement ind, pre;
			GXmlElement ret = null;
			if ((pre = _qPrescript) != null) 
			{
				// Children that are not KField elements come back as null, so callers see gaps
				// rather than a shorter list.
				if ((ind = pre.get_XmlEleAt(_current)) != null && ind.Name.Equals("KField")) ret = ind;
			}
			return ret;
		}
			
		#endregion

        #region Init

		private unsafe void InitInst(KQName *prsnam)
		{
			_current = 0;
			_ll = 0;
			_qPrescript = null;

			GXmlElement sur, pre;
			sur = GXmlElement.TopFromString(Module1.DBsXmlText(prsnam));
			if (sur != null) _qPrescript = sur.FindNamedXmlEle("QPrescript");

			// The count is taken once here, so More relies on the element not changing afterwards.
			if ((pre = _qPrescript) != null) _ll = (uint)pre.Childs;
		}

		#endregion

	} // GQPrescript

	public partial class GQEsyDef
	{

		#region GQEsyDef

		GXmlElement _qEsy;

		public GQEsyDef()
		{
			InitInst();
		}

		#endregion

		#region Is - Has

		/// <summary>
		/// The match is exact and case-sensitive against five fixed key strings. Any other value
		/// returns false.
		/// </summary>
		public bool IsEsyKey(GSysString gattK)
		{
			bool hit = false;
			if (gattK.Equals("K2009")) hit = true;
			else if (gattK.Equals("K2142")) hit = true;
			else if (gattK.Equals("K2004")) hit = true;
			else if (gattK.Equals("K2121")) hit = true;
			else if (gattK.Equals("K2120")) hit = true;
			return hit;
		}

		#endregion

	} // GQEsyDef

	public partial class GQCatalogue
	{

		#region GQCatalogue

		GXmlElement _qCat;

		public GQCatalogue()
		{
			InitInst();
		}

		#endregion

		#region Has - Is

		public bool IsOk(){return _qCat != null;}

		/// <summary>
		/// The search uses the first catalogue child whose gattK attribute is non-empty. Within it,
		/// an entry whose k4 equals catE yields the id attribute read earlier in the same attribute
		/// list. For example, id="A", k4=catE gives "A", while k4 before id stops the search with
		/// an empty result.
		/// </summary>
		public GSysString GetCatIdx(GSysString gattK, GSysString catE, bool odd)
		{
			bool equ;
			GSysString res = new GSysString();
			GSysString ces, cea;
			GSysString attrK, key, sid;
			UInt32 i, k, l;
			bool w;
			GXmlElement att, cat, cat2, cat3;
			GXmlElement cat4, ele;
			UInt32 ll, kk, ii, jj;
			UInt32 gg, hh, nn;
			bool bb;
			if (_qCat != null)
			{
				w = false;
				ll = (uint)_qCat.Childs;
				// The double negation reads as: continue while i <= ll and no catalogue with gattK
				// has been found yet.
				for (i = 1; !(!((equ = (i <= ll)) && !w)); i++) 
				{
					if ((cat = _qCat.get_XmlEleAt(i)) != null)
					{
						if ((key = cat.GetSAttr(gattK)) != null && key.LenNot0()) 
						{
							w = true;
							bb = false;
							kk = (uint)cat.Childs;
							// bb turns true on the first k4 match and ends this loop and every
							// nested loop.
							for (k = 1; !(!((equ = (k <= kk))) || bb); k++) 
							{

								if ((cat2 = cat.get_XmlEleAt(k)) != null)
								{
									attrK = cat2.Name;
									if (!attrK.Equals("CatalogueEntryGroup"))
									{
										sid = new GSysString();
										ii = (uint)cat2.Attrs;
										for (l = 1; !(!((equ = (l <= ii))) || bb); l++) 
										{
											ces = cat2.NthAttrName((Int32)l);
											cea = cat2.NthAttrValue((Int32)l);
											if (ces.EqualTo("id", 1)) sid.Clone(cea);
											else if (ces.EqualTo("k4", 1)) if (bb = ((cea.CompareTo(catE) == 0) ? true : false)) if ((sid != null) && sid.LenNot0()) res.Clone(sid);
										}
										// When odd is set, ProcessParameter entries are also
										// searched through their ProcessParameterValues children.
										// bb is cleared first, so this deeper search runs even if
										// the entry's own attributes matched.
										if (attrK.Equals("ProcessParameter") && odd) 
										{
											bb = false;
											jj = (uint)cat2.Childs;
											for (ii = 1; !(!((equ = (ii <= jj))) || bb); ii++) 
											{
												cat3 = cat2.get_XmlEleAt(ii);
												if (cat3 != null)
												{
													attrK = cat3.Name;
													if (attrK.Equals("ProcessParameterValues"))
													{
														l = (uint)cat3.Childs;
														for (gg = 1; !(!((equ = (gg <= l))) || bb); gg++) 
														{
															// The id is cleared for each value element, so an id
															// read from one element cannot pair with a k4 on the
															// next.
															sid.ClearChars();
															cat4 = cat3.get_XmlEleAt(gg);
															nn = (uint)cat4.Attrs;
															for (hh = 1; !(!((equ = (hh <= nn))) || bb); hh++) 
															{
																ces = cat4.NthAttrName((Int32)hh);
																cea = cat4.NthAttrValue((Int32)hh);
																if (ces.EqualTo("id", 1)) sid.Clone(cea);
																else if (ces.EqualTo("k4", 1)) if (bb = ((cea.CompareTo(catE) == 0) ? true : false)) if ((sid != null) && sid.LenNot0()) res.Clone(sid);
															}
														}
													}
												}
											}										
										}
									}
								}
							}
						}
					}
				}
			}
			return res;
		}

		#endregion

	} // GQCatalogue

	public partial class GQKeyDef
	{

		#region GQKeyDef

		public enum KFieldTyp {
			NoType = 0,
			TypA = 1,
			TypF = 2,
			TypI = 3,
			TypK = 4,
			TypD = 5
		};
		GXmlElement _qKey;
		GQCatalogue _qCat;

		public GQKeyDef()
		{
			InitInst();
		}

		#endregion

		#region UI

		private void LogErr(string S1, string S2, string S3, string S4)
		{
			GQErrorLogItm li = new GQErrorLogItm(S1, S2, S3, S4);
			li.ApnToLog(true);
		}

		#endregion

		#region Get

		/// <summary>
		/// The first KField whose KF_String equals gattK supplies the out values and the Cat
		/// attribute of its FieldTyps child. The result is null when nothing matches or FieldTyps
		/// is absent, and the out values are written only on a match.
		/// </summary>
		private unsafe GSysString GetKField(GSysString gattK, bool *calcId, bool *inUse, KFieldTyp *typ, UInt32 *len)
		{
			GXmlElement xel, ftE;
			GSysString cmp, res, w, attrK, attrW;
			Int32 len2;
			UInt32 i, l;
			bool equ;
			GXmlElement ele;

			res = null;
			if ((ele = _qKey) != null)
			{
				equ = true;
				l = (uint)ele.Childs;
				for (i = 1; equ && ((i <= l)); i++) 
				{
					if (((xel = _qKey.get_XmlEleAt(i)) != null) && xel.Name.Equals("KField"))
					{
						attrW = xel.GetSAttr("KF_String");
						if (attrW != null && attrW.LenNot0() && attrW.CompareTo(gattK) == 0)
						{
							equ = false;
							w = xel.GetSAttr("CalcID"); *calcId = w.Equals("1");
							attrK = xel.GetSAttr("inUse"); *inUse = attrK.Equals("1");
							if ((ftE = xel.FindNamedXmlEle("FieldTyps")) != null)
							{
								len2 = 0;
								if ((cmp = ftE.GetSAttr("FieldTyp")) != null && cmp.LenNot0()) 
								{
									// *typ is left as the caller set it when FieldTyp is empty or
									// not one of the five letters.
									if (cmp.Equals("A")) *typ = KFieldTyp.TypA;
									else if (cmp.Equals("F")) *typ = KFieldTyp.TypF;
									else if (cmp.Equals("I")) *typ = KFieldTyp.TypI;
									else if (cmp.Equals("K")) *typ = KFieldTyp.TypK;
									else if (cmp.Equals("D")) *typ = KFieldTyp.TypD;
								}
								// Negative lengths are clamped to zero. For example, "-4" becomes
								// 0 and "12" stays 12.
								len2 = Convert.ToInt32(ftE.GetSAttr("Length").Value);
								*len = (len2 >= 0) ? (UInt32)len2 : 0;
								res = ftE.GetSAttr("Cat");
							}
						}
					}
				}
			}
			return res;
		}

		#endregion

	} // GQKeyDef

	/// <summary>
	/// Exposes a raw native handle through the WinForms owner-window interface. It holds null until
	/// WndHandle is called.
	/// </summary>
	public class GIWin32Wnd : IWin32Window
	{

		unsafe private HWND__ *_WndHandle;

		unsafe public GIWin32Wnd()
		{
			_WndHandle = null;
		}

		/// <summary>
		/// The pointer is converted to IntPtr, so an unset handle appears as IntPtr.Zero.
		/// </summary>
		unsafe public virtual IntPtr Handle
		{
			get 
			{
				return (IntPtr)_WndHandle;
			}
		}

		unsafe public virtual HWND__ *WinHandle {get{return _WndHandle;}}

		unsafe public void WndHandle(HWND__ *hw){_WndHandle = hw;}

	} // GIWin32Wnd

	public class GUIs : GuiHost
	{

		#region GUIs

		GIWin32Wnd _XUI;
		GMainUI _MainUI;

		public GUIs() : base()
		{
			_MainUI = null;
			_XUI = new GIWin32Wnd();
		}

		#region Access

		public GMainUI MainUI
		{
			get
			{
				return _MainUI;
			}
			set
			{
				// Assigning MainUI also makes its SMW form the host's main form.
				_MainUI = value;
				MainUIForm = value.SMW;
			}
		}

		unsafe public void SetXUIWndHandle(HWND__ *h)
		{
			_XUI.WndHandle(h);
		}

		unsafe public HWND__ *GetXUIWndHandle()
		{
			return _XUI.WinHandle;
		}

		unsafe public void SwitchToXUI()
		{
			// The native window is shown and then followed by a short Wait call through Module1.
			Module1.ShowWindow(GetXUIWndHandle(), OSU.SW_SHOW);
			Module1.Wait(100);
		}

		public void SwitchToMainUI()
		{
			if (MainUI != null) MainUI.SwitchToThisWindow();
		}

		unsafe public HWND__ *GetMainUIWndHandle()
		{
			return MainUI.GetWndHandle();
		}

		#endregion

		#region IWin32Window

		unsafe public override IWin32Window Win32FocusWnd()
		{
			IWin32Window foc;
			// When Module1.bhip returns true for the current Env, the native window becomes the
			// focus owner; otherwise it is the main UI form.
			if (Module1.bhip(Module1.Env())) foc = _XUI;
			else foc = MainUI.SMW;
			return foc;
		}

		#endregion

		#endregion

	} // GUIs
	
}
