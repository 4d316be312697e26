using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Specialized;
using System.Reflection;
using CyveRio.DsgControls;

namespace RalreRix.QControls
{
	/// <summary>
	/// Holds one control's binding settings as strings, lists and commands, reads them from XML
	/// with Parse and writes them back with Format. Both directions dispatch by reflection to the
	/// Parse or Format method named after each binding that the control's registered IBindable
	/// lists, so a binding name without a matching public method is skipped without error.
	/// </summary>
	public class BindTo
	{

		#region BindToChanged

		/// <summary>
		/// Parameterless handler for BindToChanged. Only the BindToTyp and Descriptor setters raise
		/// the event; the other property setters do not.
		/// </summary>
		public delegate void BindToChangeHandler ();
		/// <summary>
		/// Backing delegate for the explicitly implemented event. It stays null until the first
		/// handler is added.
		/// </summary>
		private BindToChangeHandler fs;

		public event BindToChangeHandler BindToChanged
		{
			add {fs += value;}
			remove {fs -= value;}
		}

		void OnBindToChanged ()
		{
			// The null check makes raising the event do nothing when nobody has subscribed.
			if (fs != null) fs ();
		}
		#endregion

		/// <summary>
		/// Runs once, before BindTo is first used, and fills the shared _bindables table. Each
		/// non-abstract type in this assembly that implements IBindable and has a public
		/// parameterless constructor is instantiated. The instance is stored under the full name of
		/// the type it reports through IBindable.Type.
		/// </summary>
		static BindTo()
		{
			Assembly a = Assembly.GetAssembly(typeof(BindTo));
			// Any exception during the scan, for example from GetTypes or a constructor, ends the
			// loop. The table keeps the entries added up to that point, and Parse and Format find
			// nothing for the types that were not reached.
			try
			{	
				Type[] tl = a.GetTypes();
				foreach (Type t in tl)
				{
					// IsAbstract is also true for interfaces, so IBindable itself and abstract
					// bases are skipped here.
					if (typeof(IBindable).IsAssignableFrom(t) && !t.IsAbstract)
					{
						ConstructorInfo ci = t.GetConstructor(Type.EmptyTypes);
						if (ci != null && ci.IsPublic)
						{
							IBindable ib = ci.Invoke(null) as IBindable;
							if (ib != null)
							{
								Type tOut = ib.Type;
								// When two bindables report the same type, the first one found
								// keeps the key. Later ones are ignored rather than throwing on a
								// duplicate SortedList key.
								if (!_bindables.Contains(tOut.FullName))
									_bindables.Add(tOut.FullName, ib);
							}
						}

					}
				}
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// Instance accessor to the static table, so every BindTo sees, and can change, the same
		/// list keyed by control type full name.
		/// </summary>
		public SortedList Bindables {get{return _bindables;}}

		/// <summary>
		/// Static field initializers run before the static constructor body, so the list exists
		/// when the scan adds to it.
		/// </summary>
		private static SortedList _bindables = new SortedList();

		/// <summary>
		/// Element name that Format uses for GlobalBinding. It is set by the two-argument
		/// constructor or through BindName.
		/// </summary>
		private string bindName = "";

		/// <summary>
		/// The full name of this type selects the IBindable in _bindables, and so decides which
		/// Parse and Format methods run for this instance.
		/// </summary>
		private Type ctrlType;
		private BindToTyp bindToTyp;
		private string apostrophes = "";
		private string brackets = "";
		private string checkd = "";
		private string clickBinding = "";
		private string multiString = "";
		private string multiDelimiter = "";
		private string multiExtended = "";
		private string nameResolution = "";
		private string quotes = "";

		private string descriptor = "";
		private string onChecked = "";
		private string onCheckedEmpty = "";
		private string onCheckedAdd = "";
		private string onCheckedRemove = "";
		private string onClicked = "";
		private string onClickedEmpty = "";
		private string onUnchecked = "";
		private string onUncheckedEmpty = "";
		private string onUncheckedAdd = "";
		private string onUncheckedRemove = "";
		private string isChecked = "";
		private string isUnchecked = "";
		private string isEnabled = "";
		private string isVisible = "";
		private string objIndex = "";
		private string picture = "";
		/// <summary>
		/// List members start as fresh empty instances, so the Format methods can read Typ without
		/// null checks. Parsing replaces these instances rather than filling them.
		/// </summary>
		private PictList pictList = new PictList();
		private string position = "";
		private ItemList itemList = new ItemList();
		private PopupList popupList = new PopupList();
		/// <summary>
		/// Command texts in document order. ParseToExecute clears this collection before reading.
		/// </summary>
		private StringCollection toExecute = new StringCollection();
		private string textBinding = "";
		private string updImm = "";
		private string helpUrl = "";
		private string tableItems = "";
		private string gotoPgNbr = "";
		private CyveRio.DsgControls.TableHeaderList headerList = new CyveRio.DsgControls.TableHeaderList();
		private string saveNotIfDef = "";
		private string sorted = "";
		private string internalAction = "";
		private XmlObjList xmlObjList = new XmlObjList();
		/// <summary>
		/// Scratch node shared by ParseTableHeader and the list parsers. It holds only the child
		/// selected last and carries no meaning between calls.
		/// </summary>
		private XmlNode x;

		/// <summary>
		/// Leaves bindToTyp at the enum's default value and bindName empty.
		/// </summary>
		public BindTo(Type t)
		{
			ctrlType = t;
		}
	
		/// <summary>
		/// Sets GlobalBinding, so Format will write an element named bn.
		/// </summary>
		public BindTo(Type t, string bn)
		{
			ctrlType = t;
			bindName = bn;
			bindToTyp = BindToTyp.GlobalBinding;
		}

		public string Apostrophes
		{
			get {return apostrophes;}
			set {apostrophes = value;}
		}

		public BindToTyp BindToTyp
		{
			get {return bindToTyp;}
			set 
			{
				// Switching to NoBinding clears the descriptor first, so BindToChanged handlers
				// already see the empty descriptor.
				bindToTyp = value; 
				if (bindToTyp == BindToTyp.NoBinding) 
					descriptor = "";
				OnBindToChanged();
			}
		}

		public Type CtrlType
		{
			get { return ctrlType; }
		}

		public string BindName
		{
			get { return bindName; }
			set { bindName = value; }
		}

		public string Descriptor
		{
			get { return descriptor; }
			set 
			{ 
				// Raises BindToChanged on every assignment, even when the value is unchanged.
				descriptor = value; 
				OnBindToChanged();
			}
		}
	
		public string MultiString
		{
			get {return multiString;}
			set { multiString = value; }
		}

		public string MultiExtended
		{
			get {return multiExtended;}
			set { multiExtended = value; }
		}

		public string MultiDelimiter
		{
			get {return multiDelimiter;}
			set { multiDelimiter = value; }
		}

		public string NameResolution
		{
			get { return nameResolution; }
			set { nameResolution = value; }
		}

		public string Brackets
		{
			get { return brackets; }
			set { brackets = value; }
		}
	
		public string Quotes
		{
			get { return quotes; }
			set { quotes = value; }
		}

		public string Position
		{
			get {return position;}
			set {position = value;}
		}

		public string Checked
		{
			get { return checkd; }
			set { checkd = value; }
		}
	
		public string OnChecked
		{
			get { return onChecked; }
			set { onChecked = value; }
		}
	
		public string OnCheckedEmpty
		{
			get { return onCheckedEmpty; }
			set { onCheckedEmpty = value; }
		}
	
		public string OnCheckedAdd
		{
			get { return onCheckedAdd; }
			set { onCheckedAdd = value; }
		}
	
		public string OnCheckedRemove
		{
			get { return onCheckedRemove; }
			set { onCheckedRemove = value; }
		}
	
		public string OnClicked
		{
			get { return onClicked; }
			set { onClicked = value; }
		}

		public string OnClickedEmpty
		{
			get { return onClickedEmpty; }
			set { onClickedEmpty = value; }
		}
	
		public string OnUnchecked
		{
			get { return onUnchecked; }
			set { onUnchecked = value; }
		}
	
		public string OnUncheckedEmpty
		{
			get { return onUncheckedEmpty; }
			set { onUncheckedEmpty = value; }
		}
	
		public string OnUncheckedAdd
		{
			get { return onUncheckedAdd; }
			set { onUncheckedAdd = value; }
		}
	
		public string OnUncheckedRemove
		{
			get { return onUncheckedRemove; }
			set { onUncheckedRemove = value; }
		}
	
		public string IsChecked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}
	
		public string IsUnchecked
		{
			get { return isUnchecked; }
			set { isUnchecked = value; }
		}
	
		public string IsEnabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}
	
		public string IsVisible
		{
			get { return isVisible; }
			set { isVisible = value; }
		}
	
		public string ObjIndex
		{
			get { return objIndex; }
			set { objIndex = value; }
		}

		public string Picture
		{
			get { return picture; }
			set { picture = value; }
		}

		public PictList PictList
		{
			get { return pictList; }
			set { pictList = value; }
		}

		public ItemList ItemList
		{
			get { return itemList; }
			set { itemList = value; }
		
		}
		public PopupList PopupList
		{
			get {return popupList;}
			set {popupList = value;}
		}
	
		public StringCollection ToExecute
		{
			get { return toExecute; }
			set { toExecute = value; }
		}
	
		public string TextBinding
		{
			get { return textBinding; }
			set { textBinding = value; }
		}

		public string ClickBinding
		{
			get { return clickBinding; }
			set { clickBinding = value; }
		}
	
		public string UpdImm
		{
			get { return updImm; }
			set { updImm = value; }
		}
	
		public string HelpUrl
		{
			get { return helpUrl; }
			set { helpUrl = value; }
		}

		public string TableItems
		{
			get { return tableItems; }
			set { tableItems = value; }
		}

		public string GotoPgNbr
		{
			get {return gotoPgNbr;}
			set {gotoPgNbr = value;}
		}

		public CyveRio.DsgControls.TableHeaderList HeaderList
		{
			get {return headerList;}
			set {headerList = value;}
		}

		public string SaveNotIfDef
		{
			get {return saveNotIfDef;}
			set {saveNotIfDef = value;}
		}

		public string Sorted
		{
			get {return sorted;}
			set {sorted = value;}
		}

		public XmlObjList XmlObjList
		{
			get {return xmlObjList;}
			set {xmlObjList = value;}
		}

		public string InternalAction 
		{
			get {return internalAction;}
			set {internalAction = value;}
		}

		/// <summary>
		/// Reads every binding of this control from xn. For each name in the registered IBindable's
		/// Bindings, the public method Parse plus that name taking an XmlNode is invoked; for
		/// example, binding Checked runs ParseChecked, which reads the Checked attribute. A control
		/// type that is not in _bindables leaves all fields unchanged.
		/// </summary>
		public void Parse(XmlNode xn)
		{
			IBindable ibl = _bindables[ctrlType.FullName] as IBindable;
			if (ibl != null)
			{
				foreach (string bind in ibl.Bindings)
				{
					string fnm = "Parse" + bind;
					// GetMethod with a name and a type array finds public methods only, so the
					// private helpers cannot be reached through a binding name.
					MethodInfo mi = GetType().GetMethod(fnm, new Type[]{typeof(XmlNode)});
					// An exception thrown inside the invoked method reaches the caller wrapped in
					// a TargetInvocationException.
					if (mi != null)
						mi.Invoke(this, new object[]{xn});
				}
			}
		}

		/// <summary>
		/// Resets val to def before the lookup, so a missing attribute yields def instead of the
		/// old value. ParseMultiExtended uses this so that an absent MultiExtended attribute reads
		/// as Y.
		/// </summary>
		private void GetAtt (ref string val, string attName, XmlNode xn, string def)
		{
			val = def;
			GetAtt (ref val, attName, xn);
		}
	    
		/// <summary>
		/// Overwrites val only when xn is an element carrying attName. Otherwise val keeps its
		/// current value, so reparsing a node without the attribute keeps the previous setting.
		/// </summary>
		private void GetAtt (ref string val, string attName, XmlNode xn)
		{
			if (xn != null)
			{
				XmlElement xEl = xn as XmlElement;
				if (xEl != null && xEl.HasAttribute(attName))
					val = xEl.GetAttribute(attName);
			}
		}
	    
		/// <summary>
		/// nodeName is evaluated as an XPath relative to xn, so a plain name selects the first
		/// child element with that name. Its InnerText, which includes the text of nested elements,
		/// replaces val; a missing child leaves val as it was.
		/// </summary>
		private void GetNodeInText (ref string val, string nodeName, XmlNode xn)
		{
			if (xn != null)
			{
				XmlNode xnSel = xn.SelectSingleNode(nodeName);
				if (xnSel != null)
					val = xnSel.InnerText;
			}
		}

		/// <summary>
		/// Builds a new TableHeaderList only when a TableHeader child exists. There is no try block
		/// here, so a null xn or a failure in the constructor propagates out of Parse.
		/// </summary>
		public void ParseTableHeader (XmlNode xn)
		{
			x = xn.SelectSingleNode("TableHeader");
			if (x != null)
				headerList = new TableHeaderList(x);
		}
		
		public void ParseApostrophes (XmlNode xn)
		{
			GetAtt(ref apostrophes, "Apostrophes", xn);
		}

		public void ParseBrackets (XmlNode xn)
		{
			GetAtt(ref brackets, "Brackets", xn);
		}

		public void ParseChecked (XmlNode xn)
		{
			GetAtt(ref checkd, "Checked", xn);
		}

		public void ParseClickBinding (XmlNode xn)
		{
			GetAtt(ref clickBinding, "ClickBinding", xn);
		}

		/// <summary>
		/// Reads the Dsc attribute straight into the field, bypassing the Descriptor setter, so no
		/// BindToChanged event is raised while parsing.
		/// </summary>
		public void ParseDescriptor (XmlNode xn)
		{
			GetAtt(ref descriptor, "Dsc", xn);
		}

		public void ParseHelpUrl (XmlNode xn)
		{
			GetNodeInText(ref helpUrl, "HelpUrl", xn);
		}

		public void ParseIsChecked (XmlNode xn)
		{
			GetNodeInText(ref isChecked, "IsChecked", xn);
		}

		public void ParseIsUnchecked (XmlNode xn)
		{
			GetNodeInText(ref isUnchecked, "IsUnchecked", xn);
		}

		public void ParseIsEnabled (XmlNode xn)
		{
			GetNodeInText(ref isEnabled, "IsEnabled", xn);
		}

		public void ParseIsVisible (XmlNode xn)
		{
			GetNodeInText(ref isVisible, "IsVisible", xn);
		}

		/// <summary>
		/// The list is replaced before it parses, so if its Parse throws, the exception is
		/// swallowed and the new, possibly partly filled list stays. Without an ItemList child, the
		/// old list remains.
		/// </summary>
		public void ParseItemList (XmlNode xn)
		{
			try
			{
				x = xn.SelectSingleNode("ItemList");
				if (x != null)
				{
					itemList = new ItemList();
					itemList.Parse(x);
				}
			}
			catch {}
		}

		public void ParsePopupList (XmlNode xn)
		{
			try
			{
				x = xn.SelectSingleNode("PopupList");
				if (x != null)
				{
					popupList = new PopupList();
					popupList.Parse(x);
				}
			}
			catch {}
		}
	    
		public void ParseMultiString (XmlNode xn)
		{
			GetAtt(ref multiString, "MultiString", xn);
		}

		public void ParseMultiExtended (XmlNode xn)
		{
			// Passing Y as the default means an absent attribute resets the setting rather than
			// keeping an earlier value.
			GetAtt(ref multiExtended, "MultiExtended", xn, "Y");
		}

		public void ParseMultiDelimiter (XmlNode xn)
		{
			GetAtt(ref multiDelimiter, "MultiDelimiter", xn);
		}

		public void ParseNameResolution (XmlNode xn)
		{
			GetAtt(ref nameResolution, "NameResolution", xn);
		}

		public void ParseObjIndex (XmlNode xn)
		{
			GetAtt(ref objIndex, "ObjIndex", xn);
		}

		/// <summary>
		/// Accepts two shapes. If the first child of OnChecked is an element, the Add and Remove
		/// children fill onCheckedAdd and onCheckedRemove, and onChecked stays untouched. Otherwise
		/// the whole text becomes onChecked.
		/// </summary>
		public void ParseOnChecked (XmlNode xn)
		{
			try
			{
				XmlNode xnSel = xn.SelectSingleNode("OnChecked");
				if (xnSel != null)
				{
					if (xnSel.HasChildNodes && xnSel.FirstChild.GetType() == typeof(XmlElement))
					{
						GetNodeInText(ref onCheckedAdd, "Add", xnSel);
						GetNodeInText(ref onCheckedRemove, "Remove", xnSel);
					}
					else
					{
						onChecked = xnSel.InnerText;
						// Records whether the element was present but empty. <OnChecked/> gives an
						// empty onChecked and the flag Y, while <OnChecked>x</OnChecked> gives N,
						// so FormatOnChecked can write an empty element back.
						onCheckedEmpty = onChecked != null && onChecked.Length == 0 ? "Y" : "N";
					}
				}
			}
			catch {}
		}

		public void ParseOnClicked (XmlNode xn)
		{
			GetNodeInText(ref onClicked, "OnClicked", xn);
			// Uses the same empty flag as OnChecked. FormatOnClicked writes an empty OnClicked
			// element when the flag is Y.
			onClickedEmpty = onClicked != null && onClicked.Length == 0 ? "Y" : "N";
		}
	    
		public void ParseOnUnchecked (XmlNode xn)
		{
			try
			{
				XmlNode xnSel = xn.SelectSingleNode("OnUnchecked");
				if (xnSel != null)
				{
					// Same two shapes as ParseOnChecked, applied to the Unchecked fields.
					if (xnSel.HasChildNodes && xnSel.FirstChild.GetType() == typeof(XmlElement))
					{
						GetNodeInText(ref onUncheckedAdd, "Add", xnSel);
						GetNodeInText(ref onUncheckedRemove, "Remove", xnSel);
					}
					else
					{
						onUnchecked = xnSel.InnerText;
						onUncheckedEmpty = onUnchecked != null && onUnchecked.Length == 0 ? "Y" : "N";
					}
				}
			}
			catch {}
		}
	    
		public void ParsePosition (XmlNode xn)
		{
			GetAtt(ref position, "Position", xn);
		}

		public void ParsePictList (XmlNode xn)
		{
			try
			{
				x = xn.SelectSingleNode("PictList");
				if (x != null)
				{
					pictList = new PictList();
					pictList.Parse(x);
				}
			}
			catch {}
		}

		public void ParseXmlObjList (XmlNode xn)
		{
			try
			{
				x = xn.SelectSingleNode("XmlObjList");
				if (x != null)
				{
					xmlObjList = new XmlObjList();
					xmlObjList.Parse(x);
				}
			}
			catch {}
		}


		public void ParseQuotes (XmlNode xn)
		{
			GetAtt(ref quotes, "Quotes", xn);
		}

		public void ParseTextBinding (XmlNode xn)
		{
			GetAtt(ref textBinding, "TextBinding", xn);
		}

		public void ParseToExecute (XmlNode xn)
		{
			// Cleared first, so a second parse replaces the commands instead of appending to them.
			// gotoPgNbr is not reset and keeps its value when the attribute is absent.
			toExecute.Clear();
			try
			{
				XmlNode xnSel = xn.SelectSingleNode("ToExecute");
				// Attributes is non-null for elements, so in effect this only tests that a
				// ToExecute child exists.
				if (xnSel != null && xnSel.Attributes != null)
				{
					// The XML attribute is spelled GoToPgNbr, while the property is GotoPgNbr.
					// FormatToExecute writes the same attribute spelling.
					XmlNode xnGTo = xnSel.Attributes.GetNamedItem("GoToPgNbr");
					if (xnGTo != null)   
						gotoPgNbr = xnGTo.Value;
					
					XmlNodeList xnl = xnSel.SelectNodes("Command");
					// Each Command child's text is added in document order, including empty texts,
					// which FormatToExecute later drops.
					foreach (XmlNode xsn in xnl)
						toExecute.Add(xsn.InnerText);
				}
			}
			catch {}
		}

		public void ParseUpdImm (XmlNode xn)
		{
			GetAtt(ref updImm, "UpdImm", xn);
		}

		public void ParseTableItems (XmlNode xn)
		{
			GetAtt(ref tableItems, "TableItems", xn);
		}

		public void ParseSaveNotIfDef (XmlNode xn)
		{
			GetAtt(ref saveNotIfDef, "SaveNotIfDef", xn);
		}

		public void ParseSorted (XmlNode xn)
		{
			GetAtt(ref sorted, "Sorted", xn);
		}
					
		public void ParseInternalAction (XmlNode xn)
		{
			GetAtt(ref internalAction, "InternalAction", xn);
		}
					
		/// <summary>
		/// Writes the settings under xn as one child element: named after BindName for
		/// GlobalBinding, named BindTo for LocalBinding, and nothing at all for NoBinding. The
		/// element is appended only when at least one child or attribute was produced, so a control
		/// with nothing to write leaves xn unchanged. xn must have an OwnerDocument, which is null
		/// when xn is the XmlDocument itself.
		/// </summary>
		public void Format(XmlNode xn)
		{
			switch (bindToTyp)
			{
				case BindToTyp.GlobalBinding:
					XmlElement xbi = xn.OwnerDocument.CreateElement(BindName);
					// xbi is statically an XmlElement, so this call resolves to the private
					// Format(XmlElement) overload rather than recursing into this method.
					Format(xbi);
					if (xbi.ChildNodes.Count > 0 || xbi.Attributes.Count > 0)
						xn.AppendChild(xbi);
					break;
				case BindToTyp.LocalBinding:
					xbi = xn.OwnerDocument.CreateElement("BindTo");
					Format(xbi);
					if (xbi.ChildNodes.Count > 0 || xbi.Attributes.Count > 0)
						xn.AppendChild(xbi);
					break;
				case BindToTyp.NoBinding:
					break;
			}
		}
	    
		/// <summary>
		/// Mirror of Parse: each binding name runs the public method Format plus that name taking
		/// an XmlElement. Afterwards, Dsc attributes of $. are added for two control types chosen
		/// by full type name.
		/// </summary>
		private void Format(XmlElement xe)
		{
			IBindable ibl = _bindables[ctrlType.FullName] as IBindable;
			if (ibl != null)
			{
				foreach (string bind in ibl.Bindings)
				{
					string fnm = "Format" + bind;
					MethodInfo mi = GetType().GetMethod(fnm, new Type[]{typeof(XmlElement)});
					if (mi != null)
						mi.Invoke(this, new object[]{xe});
				}
			}
			// For the Table type, Dsc is set to $. and overwrites any descriptor that
			// FormatDescriptor wrote during the loop.
			if (ctrlType.FullName == "RalreRix.QControls.Dialog.Table")
				xe.SetAttribute("Dsc", "$.");
			{
				// For MenuTextBox, Dsc is set to $. only when the element received text content
				// and has no descriptor. GetAttribute returns an empty string for a missing
				// attribute, which the length check catches.
				if (ctrlType.FullName == "RalreRix.QControls.Dialog.MenuTextBox")
				{
					string s;
					s = xe.InnerText;
					if (s != null && s.Length > 0)
					{
						s = xe.GetAttribute("Dsc");
						if (s == null || s.Length == 0)
							xe.SetAttribute("Dsc", "$.");
					 }
				 }
			 }
		}

		public void FormatApostrophes (XmlElement xbi)
		{
			// With fmtIf true, fmtAlways false and a default of false, the attribute is written
			// only when the value comes out true.
			FmtBoolAtt(xbi, "Apostrophes", apostrophes, true, false, false);
		}

		public void FormatBrackets (XmlElement xbi)
		{
			// fmtAlways is true here, so Brackets is written whatever its value.
			FmtBoolAtt(xbi, "Brackets", brackets, true, true, false);
		}

		public void FormatChecked (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "Checked", checkd, true, false, false);
		}
	    
		public void FormatClickBinding (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "ClickBinding", clickBinding, true, false, false);
		}

		public void FormatDescriptor (XmlElement xbi)
		{
			// Writes the descriptor as Dsc, the same attribute ParseDescriptor reads. An empty
			// descriptor writes nothing.
			if (descriptor.Length > 0)
				xbi.SetAttribute("Dsc", descriptor);
		}

		public void FormatIsChecked (XmlElement xbi)
		{
			// An empty value produces no element, so on reparse GetNodeInText leaves the field
			// unchanged.
			if (IsChecked.Length > 0)
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("IsChecked");
				xbi.AppendChild(xbic);
				xbic.InnerText = IsChecked;
			}
		}
	    
		public void FormatIsUnchecked (XmlElement xbi)
		{
			if (IsUnchecked.Length > 0)
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("IsUnchecked");
				xbi.AppendChild(xbic);
				xbic.InnerText = IsUnchecked;
			}
		}
	    
		public void FormatIsEnabled (XmlElement xbi)
		{
			if (IsEnabled.Length > 0)
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("IsEnabled");
				xbi.AppendChild(xbic);
				xbic.InnerText = IsEnabled;
			}
		}
	    
		public void FormatIsVisible (XmlElement xbi)
		{
			if (IsVisible.Length > 0)
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("IsVisible");
				xbi.AppendChild(xbic);
				xbic.InnerText = IsVisible;
			}
		}
	    
		/// <summary>
		/// Unlike FormatTableHeader, this calls headerList.Format regardless of its Typ.
		/// </summary>
		public void FormatColumnList (XmlElement xbi)
		{
			headerList.Format(xbi);
		}
				
		public void FormatItemList (XmlElement xbi)
		{
			// Lists whose Typ is None are left out of the XML entirely.
			if (itemList.Typ != DBListTyp.None)
				itemList.Format(xbi);
		}

		public void FormatPopupList (XmlElement xbi)
		{
			if (popupList.Typ != DBListTyp.None)
				popupList.Format(xbi);
		}

		public void FormatMultiString (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "MultiString", multiString, true, false, false);
		}

		public void FormatMultiExtended (XmlElement xbi)
		{
			// With fmtIf false and true passed as the default, the attribute is written only when
			// the value comes out false.
			FmtBoolAtt(xbi, "MultiExtended", multiExtended, false, false, true);
		}

		public void FormatMultiDelimiter (XmlElement xbi)
		{
			// Only the first character is written; for example, a delimiter of ;; is saved as ;.
			if (multiDelimiter.Length > 0)
				xbi.SetAttribute("MultiDelimiter", multiDelimiter.Substring(0, 1));
		}

		public void FormatNameResolution (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "NameResolution", nameResolution, true, false, false);
		}

		public void FormatOnChecked (XmlElement xbi)
		{
			// An element is written when there is text, an Add or Remove value, or a parsed-empty
			// flag. With only the flag set, the result is an empty OnChecked element.
			if (OnChecked.Length > 0 || OnCheckedAdd.Length > 0 || OnCheckedRemove.Length > 0 || OnCheckedEmpty == "Y")
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("OnChecked");
				xbi.AppendChild(xbic);
				// Text is skipped when the empty flag is Y. Text, Add and Remove are written into
				// one element, in that order.
				if (OnChecked.Length > 0 && OnCheckedEmpty != "Y")
					xbic.InnerText = OnChecked;
				if (OnCheckedAdd.Length > 0)
				{
					XmlElement xbica = xbi.OwnerDocument.CreateElement("Add");
					xbic.AppendChild(xbica);
					xbica.InnerText = OnCheckedAdd;
				}
				if (OnCheckedRemove.Length > 0)
				{
					XmlElement xbicr = xbi.OwnerDocument.CreateElement("Remove");
					xbic.AppendChild(xbicr);
					xbicr.InnerText = OnCheckedRemove;
				}
			}
		}
				
		public void FormatOnCheckedAdd (XmlElement xbi)
		{
		}
	    
		public void FormatOnCheckedRemove (XmlElement xbi)
		{
		}
	    
		public void FormatOnClicked (XmlElement xbi)
		{
			// Written when there is text or the empty flag is Y; in the second case the element
			// stays empty.
			if (OnClicked.Length > 0 || OnClickedEmpty == "Y")
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("OnClicked");
				xbi.AppendChild(xbic);
				if (OnClicked.Length > 0)
					xbic.InnerText = OnClicked;
			}
		}

		public void FormatOnUnchecked (XmlElement xbi)
		{
			// Same rules as FormatOnChecked, using the Unchecked fields and element names.
			if (OnUnchecked.Length > 0 || OnUncheckedAdd.Length > 0 || OnUncheckedRemove.Length > 0 || OnUncheckedEmpty == "Y")
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("OnUnchecked");
				xbi.AppendChild(xbic);
				if (OnUnchecked.Length > 0 && OnUncheckedEmpty != "Y")
					xbic.InnerText = OnUnchecked;
				if (OnUncheckedAdd.Length > 0)
				{
					XmlElement xbica = xbi.OwnerDocument.CreateElement("Add");
					xbic.AppendChild(xbica);
					xbica.InnerText = OnUncheckedAdd;
				}
				if (OnUncheckedRemove.Length > 0)
				{
					XmlElement xbicr = xbi.OwnerDocument.CreateElement("Remove");
					xbic.AppendChild(xbicr);
					xbicr.InnerText = OnUncheckedRemove;
				}
			}
		}
				
		public void FormatOnUncheckedAdd (XmlElement xbi)
		{
		}
	    
		public void FormatOnUncheckedRemove (XmlElement xbi)
		{
		}
	    
		public void FormatObjIndex (XmlElement xbi)
		{
			if (objIndex.Length > 0)
				xbi.SetAttribute("ObjIndex", objIndex);
		}

		public void FormatPictList (XmlElement xbi)
		{
			if (pictList.Typ != DBListTyp.None)
				pictList.Format(xbi);
		}	

		public void FormatXmlObjList (XmlElement xbi)
		{
			if (xmlObjList.Typ != DBListTyp.None)
				xmlObjList.Format(xbi);
		}	

		public void FormatPosition (XmlElement xbi)
		{
			if (position.Length > 0)
				xbi.SetAttribute("Position", position);
		}
	   
		public void FormatQuotes (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "Quotes", quotes, true, false, false);
		}

		public void FormatTableHeader (XmlElement xbi)
		{
			if (headerList.Typ != DBListTyp.None)
				headerList.Format(xbi);
		}
	    
		public void FormatTextBinding (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "TextBinding", textBinding, true, false, false);
		}
	    
		public void FormatToExecute (XmlElement xbi)
		{
			// Written when there are commands or a page number. With an empty collection and no
			// number, nothing is added.
			if (toExecute.Count > 0 || gotoPgNbr.Length > 0)
			{
				XmlElement xbic;
				XmlElement xbite = xbi.OwnerDocument.CreateElement("ToExecute");
				xbi.AppendChild(xbite);
				if (gotoPgNbr.Length > 0)
					xbite.SetAttribute("GoToPgNbr", gotoPgNbr);
				foreach (string s in toExecute)
				{
					if (s.Length > 0)
					{
						xbic = xbi.OwnerDocument.CreateElement("Command");
						xbite.AppendChild(xbic);
						// Commands are set as InnerText, so special characters are escaped.
						// ParseToExecute reads InnerText back, so the text survives the round
						// trip. Empty strings are left
						// out.
						xbic.InnerText = s;
					}
				}
			}
		}
	    
		public void FormatUpdImm (XmlElement xbi)
		{
			// With fmtIf true and a default of true, the attribute is written only when the value
			// comes out true.
			FmtBoolAtt(xbi, "UpdImm", updImm, true, false, true);
		}
	    
		public void FormatHelpUrl (XmlElement xbi)
		{
			if (HelpUrl.Length > 0)
			{
				XmlElement xbic = xbi.OwnerDocument.CreateElement("HelpUrl");
				xbi.AppendChild(xbic);
				xbic.InnerText = HelpUrl;
			}
		}

		public void FormatSaveNotIfDef (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "SaveNotIfDef", saveNotIfDef, true, false, false);
		}

		public void FormatSorted (XmlElement xbi)
		{
			FmtBoolAtt(xbi, "Sorted", sorted, true, false, false);
		}

		public void FormatTableItems (XmlElement xbi)
		{
			// Free-text attributes are copied verbatim when they are non-empty.
			if (tableItems.Length > 0)
				xbi.SetAttribute("TableItems", tableItems);
		}

		public void FormatInternalAction (XmlElement xbi)
		{
			if (internalAction.Length > 0)
				xbi.SetAttribute("InternalAction", internalAction);
		}

		/// <summary>
		/// Shared writer for yes/no attributes. attVal is turned into a bool through Util.GetBoolQ,
		/// with boolDef passed along. The attribute, rendered by Util.GetBoolYN, is set when
		/// fmtAlways is true or the bool equals fmtIf. For Apostrophes (fmtIf true), a false result
		/// writes nothing.
		/// </summary>
		private void FmtBoolAtt (XmlElement xbi, string attName, string attVal, bool fmtIf, bool fmtAlways, bool boolDef)
		{
			bool val = Util.GetBoolQ(attVal, boolDef);
			if (fmtAlways || val == fmtIf)
				xbi.SetAttribute(attName, Util.GetBoolYN(val));
		}
	}
}
