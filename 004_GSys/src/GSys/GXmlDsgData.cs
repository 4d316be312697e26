/*
 * Links one node of a dialog design tree to an XML element and to the control built from it, and
 * grows the tree by reading child elements. ExecStateFromXmlDoc takes the element's DsgName,
 * XpoName and StateDsc attributes and hands each child element to ProcessNewChild. ProcessNewChild
 * looks up the element's kind in the shared _Props tables and calls the matching Process method,
 * which either creates a new control and child node or, when a sibling already has the same design
 * name, reloads that sibling's control from the element. Paste and ExpandInclude rely on
 * FindChildIdx, VerifyDsgName and NewDsgName to keep sibling design names unique. Included
 * elements get an Inc attribute, and both FormatDeep and AddNamedChilds use it to skip them;
 * AttachBindInfo runs top-down so each node can fall back on bind info already attached to its
 * ancestors.
 */
using System;
using System.Runtime.InteropServices;

namespace GSys
{
	public partial class GXmlDsgData: GSysXpaTreeNodeData, IGSysControl, IXmlFormatted
	{
		/// <summary>
		/// Control kinds a dialog element can describe. InitStatic loads these names into _Props in
		/// value order, and ProcessNewChild compares the position GetXmlProp returns against these
		/// values. Adding a kind therefore needs a member here, a case in ProcessNewChild and a
		/// Process method.
		/// </summary>
		public enum IdProp
		{
			PIdLabel,
			PIdTextBox,
			PIdValueBox,
			PIdGroupBox,
			PIdPanel,
			PIdButton,
			PIdRadioButton,
			PIdCheckBox,
			PIdListBox,
			PIdComboBox,
			PIdPairsComboBox,
			PIdFileNameBox,
			PIdSVGPanel,
			PIdSVGButton,
			PIdPictureBox,
			PIdDateTimeBox,
			PIdNumUpDownBox,
			PIdTrackBar,
			PIdTextValueBox,
			PIdWebBrowser,
			PIdColorPicker,
			PIdValueBar,
			PIdLabelTextBox,
			PIdValueTrackBar,
			PIdTable,
			PIdComboColorPicker,
			PIdComboDashStyle,
			PIdComboLineWidth,
			PIdMenuTextBox,
			PIdSlcTable,
			PIdExtComboBox,
			PIdExtTextBox,
			PIdTabControl,
			PIdTabPage,
			PIdXmlTreeView,
			PIdDropDownButton,
			PIdXmlEditControl,
			PIdPictureBox2};

		/// <summary>
		/// Attribute kinds matched by GetXmlAttr. ExecStateFromXmlDoc acts only on AIdDsgName,
		/// AIdXpoName and AIdStateDsc, and ExecStateToXmlDoc only on AIdDsgName; attributes
		/// matching any other entry fall through the switches with no effect.
		/// </summary>
		private enum IdAttr
		{
			AIdDsgName,
			AIdXpoName,
			AIdInclude,
			AIdXmlFmtr,
			AIdFmtName,
			AIdStateDsc};

		/// <summary>
		/// Name tables shared by all instances. They are filled once by the static constructor and
		/// read by ProcessNewChild and both state-transfer methods.
		/// </summary>
		private static GXmlEnumProps _Props;

		/// <summary>
		/// While this is set, DsgNameS, DsgName and BindTo read attributes from it instead of the
		/// fields. IsFromInc, Document, DscAttr, SetIncludeAttr, CloneXmlDeep, the format methods
		/// and ExpandInclude dereference it without a null check, so they require an attached
		/// element.
		/// </summary>
		public GXmlElement _xml;            //dsg element this node corresponds to or null
		/// <summary>
		/// Holds the name only while _xml is null. Once an element is attached, names are read from
		/// its attribute and this field is never copied into it.
		/// </summary>
		public string _DsgName;              //dsg name
		public GSysString _XpoName;         //xpanda form name this ctrl is bound to
		public IdProp _ControlType;         // specific control type
		/// <summary>
		/// Assigned only in ExecStateFromXmlDoc, from the StateDsc attribute converted by IntDsc,
		/// and exposed read-only through StateDsc.
		/// </summary>
		public int _StateDsc;               //state change dsc

		/// <summary>
		/// Runs InitStatic before any instance or static member is used, so _Props is never null
		/// when ProcessNewChild or the state methods run.
		/// </summary>
		static GXmlDsgData()
		{
			InitStatic();
		}

		/// <summary>
		/// Drops the references to the element, the name and the form name; _ControlType and
		/// _StateDsc keep their values. Dispose(true) is its only caller in this class.
		/// </summary>
		private void zev()
		{
			_xml = null;
			_DsgName = null;
			_XpoName = null;
			return;
		}

		//'==============================================
		//Attribute GSysCtrl
		public virtual GSysControl GSysCtrl
		{
			get
			{
				// DataTag doubles as the link to the control. The getter yields null when the tag
				// is unset or is not a GSysControl, and SysMainWnd, HelpUrl, HelpKwd,
				// ShowHelpForControl and the FindHelp methods all dereference this result.
				return(DataTag as GSysControl);
			}
			set
			{
				DataTag = value;
			}
		}

		//'===============================================
		//Property: TreeData.DsgNameS
		public override string DsgNameS
		{
			get
			{
				// The name has a single home that depends on binding. Without an element it is the
				// _DsgName field; with one it is the DsgName attribute. For example, after
				// _DsgName is set to Edit1 and an element whose DsgName is Name is attached, this
				// returns Name.
				return((_xml ==null )?(_DsgName):(_xml.GetSAttr("DsgName").Value));
			}
			set
			{
				// The setter follows the same rule as the getter: it writes the field when no
				// element is attached, and otherwise creates or overwrites the attribute.
				if(_xml ==null)
					_DsgName = value;
				else
					_xml.MakeSetAttrVal("DsgName",value);
			}
		}

		//'===============================================
		//Attribute DsgName
		public override GSysString DsgName
		{
			get
			{
				// Without an element, each call wraps _DsgName in a new GSysString. The setter
				// reads value.Value and routes it through DsgNameS, so it needs a non-null
				// argument.
				return((_xml ==null )?(new GSysString(_DsgName)):(_xml.GetSAttr("DsgName")));
			}
			set
			{
				DsgNameS = value.Value;
			}
		}

		//'===============================================
		//Attribute ControlType
		public virtual GXmlDsgData.IdProp ControlType
		{
			get
			{
				return(_ControlType);
			}
			set
			{
				_ControlType = value;

			}
		}

		//'=================================================
		//Attribute XpoName
		public GSysString XpoName
		{
			get
			{
				// The form name lives only in this field. ExecStateToXmlDoc writes back DsgName
				// alone, so a changed XpoName is not mirrored into the element by this class.
				return(_XpoName);
			}
			set 
			{
				_XpoName = value;
			}
		}

		//'=================================================
		//Attribute GXmlEle
		// returns the dialog element for this control or null
		public GXmlElement GXmlEle
		{
			get
			{
				return(_xml);
			}
			set
			{
				// Replacing the element switches DsgNameS, DsgName and BindTo to the new element's
				// attributes; the _DsgName field is not consulted again while an element is set.
				_xml = value;
			}
		}


		//'===============================================
		//Attribute BaseCtrl
		public virtual System.Windows.Forms.Control BaseCtrl
		{
			get
			{
				System.Windows.Forms.Control ctr = null;
				GSysControl gsc = null;

				// When no GSysControl is attached, this yields null. Format, FormatDeep and
				// DeleteDsgControls use the result directly, so they need a control to exist.
				gsc = DataTag as GSysControl;
				if(gsc != null)
				{
					ctr = gsc.BaseCtrl;
				}

				return(ctr);
			}
		}

		//'===============================================
		//Property SysMainWnd
		//'   pointer to the main window which contains this instance of gsys
		//'   nothing if gsys in dlg
		public virtual GSysMainWindow SysMainWnd
		{
			get
			{
				// Requires GSysCtrl to be set, because the call goes straight through it.
				return(GSysCtrl.SysMainWnd);
			}
		}

		//'===============================================
		//Property HelpUrl
		//'   the help string for this instance of the control or nothing
		public virtual string HelpUrl
		{
			get
			{
				return(GSysCtrl.HelpUrl);
			}
		}

		//'===============================================
		//Property HelpKwd
		//'   the help string for this instance of the control or nothing
		public virtual string HelpKwd
		{
			get
			{
				return(GSysCtrl.HelpKwd);
			}
		}

		//'=================================================
		//Attribute StateDsc
		//'   indicates origin of the conrol:
		//'    StatDscGenrated: default NOT from xml  by rules or code
		//'    StatDscDlg:	    xml dialog with some bind info
		//'    StatNamedFragment: xml dialog without bind info but invisible control
		//'    StatFragment: xml dialog with no bind and visible control
			public virtual int StateDsc
		{
			get
			{
				// The value is set only from the StateDsc attribute; the class has no setter for
				// it.
				return(_StateDsc);
			}
		}

		//'===============================================
		//Attribute Text
		//'  required by tvwDsg
		//'  override for controls which can hold text like button.caption
		public override string Text
		{
			get
			{
				// The tree shows the design name, so renaming through DsgNameS changes the node's
				// text.
				return(DsgNameS);
			}
		}

		//'===============================================
		//Property IsFromInc
		//'   is this node included from filed include
		public virtual bool IsFromInc
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// A missing Inc attribute counts as false. ExpandInclude sets Inc on each child
				// element it imports, and reading this property requires an attached element.
				return(_xml.GetBoolAttr("Inc",false));
			}
		}

		//'===============================================
		//Property NoInclude
		public virtual bool NoInclude
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// The negation of IsFromInc. AddNamedChilds uses it to pick the children whose
				// elements go back into this element.
				return((IsFromInc)?(false):(true));
			}
		}

		//'===============================================
		//Property CanInclude
		public virtual bool CanInclude
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Always false at this level; as a virtual property it can be overridden.
				return(false);
			}
		}

		//'===============================================
		//Property ShowInTree
		public override bool ShowInTree
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return(true);
			}
		}

		//'===============================================
		//Property MustBeTracked
		public virtual bool MustBeTracked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Same test as NoInclude. FormatDeep uses it to skip included nodes together with
				// their whole subtrees.
				return((IsFromInc)?(false):(true));
			}
		}

		//'===============================================
		//Property XpoNameS
		//'   return the xpa form name string instead of the GSysString
		public string XpoNameS
		{
			// Requires XpoName to have been set; the field is null after zev and before any
			// XpoName attribute is read.
			get{return(_XpoName.Value);}
		}

		//'===============================================
		//Property BindTo
		//'   returns the binding info for this control from this element or null
		public GSysString BindTo
		{
			get
			{
                // Returns an empty GSysString rather than null when no element is attached, so
                // callers can read .Value directly.
                return (_xml == null) ? (new GSysString()) : (_xml.GetSAttr("BindTo"));
			}
		}

		//'===============================================
		//Property Document
		//'   returns the document pointer for this element which must
		//'    be loaded from an xml source
		public GXmlDocument Document
		{
			get
			{
				// Requires an attached element, because _xml is dereferenced directly.
				return(_xml.Document);
			}
		}

		//'===============================================
		//Property DsgParentData
		//'   returns the parent's data (damn certainly a GXmlDsgData)
		public GXmlDsgData DsgParentData
		{
			get
			{
				// Null at the root of the tree or when the parent node is not a GXmlDsgData.
				return(Parent as GXmlDsgData);
			}
		}

		//'===============================================
		//Property childs as GXmlDsgData
		[System.Runtime.CompilerServices.IndexerName("DsgDataAtn")]
		public GXmlDsgData this[uint n]
		{
			get
			{
				// Positions are 1-based, running from 1 to DataCount as every loop in this class
				// uses them. IndexerName exposes this indexer as DsgDataAtn to other .NET
				// languages, and the result is null when the child at n is not a GXmlDsgData.
				return(base[n] as GXmlDsgData);
			}
		}

		//'===============================================
		//Property FirstItemMarked
		//'    return the first selected item or null
		public GXmlDsgData FirstItemMarked
		{
			get
			{
				// Null when nothing is marked, or when the first marked node is not a GXmlDsgData.
				return(FirstMarkedNode() as GXmlDsgData);
			}
		}


		//'===============================================
		//Method FindParentSysControl
		public virtual IGSysControl FindParentSysControl(System.Windows.Forms.Control inctr) 
		{
             GSysControl cc = GSysCtrl;
             // The result depends only on inctr through the static lookup; this node's own control
             // is not consulted.
             return(GSysControl.FindParentSysControl(inctr));
		}

		//'===============================================
		//Method ShowHelpForControl
		//'  display and set focus on txmHelp if shown
		//'  return true if txmHelp is shown else false
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ShowHelpForControl() 
		{
			// Requires GSysCtrl to be set; the result is whatever the control reports.
			return(GSysCtrl.ShowHelpForControl());
		}

		//'===============================================
		//Method FindHelpFileUrl
		//'  find and return the url from mainwindow or dialog owner
		public virtual string FindHelpFileUrl() 
		{
			return(GSysCtrl.FindHelpFileUrl());
		}

		//'===============================================
		//Method FindHelpKwd
		//'  find and return the Kwd from mainwindow or dialog owner
		public virtual string FindHelpKwd() 
		{
			return(GSysCtrl.FindHelpKwd());
		}

		//'===============================================
		//Method FindNamedChild
		//'   find a named child dsg data or null
		public GXmlDsgData FindNamedChild(string dsgnam,[MarshalAs(UnmanagedType.U1)] bool deep)
		{
			// Searches depth-first in child order. With deep true, each child is tested and, on a
			// miss, its whole subtree is searched before the next sibling; the first hit ends the
			// loop. Example: if child A has a child named X and sibling B is also named X, a deep
			// search for X returns A's child, while a shallow search returns B. Null means no
			// match at the levels searched.
			GXmlDsgData result = null;
			GXmlDsgData nc;
			uint cnt = DataCount;

			if(cnt > 0)
			{
				for(uint i = 1;i <= cnt; i++)
				{
					nc = this[i] as GXmlDsgData;
					if(nc.DsgNameS == dsgnam)
						result = nc;
					if(deep)
					{
						if(result != null)
							break;
						result = nc.FindNamedChild(dsgnam,deep);
					}
					if(result != null)
						break;
				}
			}
			return(result);
		}
	
		//'===============================================
		//Method SetIncludeAttr
		public void SetIncludeAttr(string v)
		{
			// Creates or overwrites the Include attribute that ExpandInclude later reads as the
			// source to load.
			_xml.MakeSetAttrVal("Include",v);
		}

		//'===============================================
		//Method AddDsgData
		public void AddDsgData(GXmlDsgData d)
		{
			// Sets the parent before AddData, in the same order the Process methods use for new
			// children.
			d.Parent = this;
			AddData(d);
		}

		//'===============================================
		//Method RemoveDesignData
		public void RemoveDesignData()
		{
			// The control is detached from the parent's GSysControl before the node leaves the
			// tree. The parent must therefore be a GXmlDsgData with a control attached.
			GSysControl gc = GSysCtrl;
			(Parent as GXmlDsgData).GSysCtrl.RemoveChild(gc);
			RemoveNode();
		}

		//'===============================================
		//Method FindBindInfo
		//'   implementing rules I and II to find the bind info
		public GXmlElement FindBindInfo(GSysString bis)
		{
			// Looks for the named bind info by climbing the tree. At each parent whose control is
			// IBindable, that control's BindInfo is asked first, and then the search moves to the
			// parent's own parent. A parent without an IBindable control, or the root, ends the
			// search with null.
			GXmlElement result = null;
			GXmlDsgData p = Parent as GXmlDsgData;
			IBindable bc = null;
			GXmlBindInfo bi = null;

			if(p != null)
			{
				bc = p.BaseCtrl as IBindable;
				if(bc != null)
				{
					bi = bc.BindInfo;
					if(bi != null)
						result = bi.FindBindInfoXml(bis);
					if(result == null)
						result = p.FindBindInfo(bis);
				}		
			}

			return(result);
		}

		//'===============================================
		//Method FindDscXmlEle
		public GXmlElement FindDscXmlEle()
		{
			GXmlElement r = null;
			GXmlElement n = null;

			n = _xml;
			if(n != null)
			{
				// Returns the child element named Dsc, or null when there is no element or no such
				// child.
				r = n.FindNamedXmlEle("Dsc");
			}

			return(r);
		}

		//'===============================================
		//Method FindGNamedXmlEle
		public GXmlElement FindGNamedXmlEle(GSysString n)
		{
			GXmlElement r = null;
			GXmlElement x = null;

			x = _xml;
			if(x != null)
			{
				// Null when this node has no element; otherwise the element's own lookup decides.
				r = x.FindGNamedXmlEle(n);
			}
			return(r);
		}

		//'===============================================
		//Method CloneXmlDeep
		//'   clone this element in xml deeply incl childs,
		//'   return the clone
		public GXmlElement CloneXmlDeep()
		{
			// Builds a copy of this node's element, then appends to it a copy built the same way
			// for each child node. The copy follows the node tree: a child node's element is added
			// even when it is not among this element's own children. Requires an attached element.
			GXmlElement clone = _xml.CloneDeep();
			GXmlElement t = null;
			GXmlDsgData d = null;
			uint ix = 0;
			uint n = DataCount;

			if(n >= 1)
			{
				for(ix = 1;ix <= n;ix++)
				{
					d = this[ix] as GXmlDsgData;
                    if (d != null)
                    {
                        t = d.CloneXmlDeep();
                        clone.AppendChild(t);
                    }
				}
			}

			return(clone);
		}

		//'===============================================
		//Method FindDscAttrNodeXml
		public GXmlElement  FindDscAttrNodeXml(GSysString s)
		{
			GXmlElement fxml = null;
			GXmlElement dscx = null;
			GXmlElement bindx;
			GXmlDsgData dadd = null;
			GXmlBindInfo bindi;
			IBindable b;

			// A null or empty name returns null without searching.
			if((s != null) && (s.Value.Length > 0))
			{
				dscx = _xml;
				if(dscx != null)
				{
					// Search order: first the Dsc child of this element, then the Dsc element of
					// this control's bind info, then the same method on the parent. The nearest
					// definition wins, and the root's miss yields null.
					dscx = dscx.FindNamedXmlEle("Dsc");
				}
				if(dscx != null)
				{
					fxml = dscx.FindGNamedXmlEle(s);
				}
				if(fxml == null)
				{
					b = BaseCtrl as IBindable;
					if(b != null)
					{
						bindx = null;
						bindi = b.BindInfo;
						if(bindi != null)
						{
							bindx = bindi.FindDscXmlEle();
						}
						if(bindx != null)
						{
							fxml = bindx.FindGNamedXmlEle(s);
						}
					}
					if(fxml == null)
					{
						dadd = Parent as GXmlDsgData;
						if(dadd != null)
						{
							fxml = dadd.FindDscAttrNodeXml(s);
						}
					}
				}
			}

			return(fxml);
		}

		//'===============================================
		//Method Format
		//'    format this control
		public void Format()
		{

			// Writes the control's current state into this element, using the default number
			// format. The control must implement IXmlFormatted and the element must be attached.
			NumberFormat fmt = Module1.GetFormatters().GetDefFormat();
			(BaseCtrl as IXmlFormatted).StateToXmlDoc(_xml, fmt);
		}

		//'===============================================
		//Method FormatDeep
		//'    fomat this element + all childs
		public void FormatDeep()
		{
			GXmlDsgData cnod = null;
			uint ix;
			uint n;

			// Included nodes are not written back. Their subtrees are skipped as well, because
			// recursion happens only into children whose MustBeTracked is true.
			if(MustBeTracked)
			{
				NumberFormat fmt = Module1.GetFormatters().GetDefFormat();
				(BaseCtrl as IXmlFormatted).StateToXmlDoc(_xml, fmt);
			}
			n = DataCount;
			if(n >= 1)
			{
				for(ix = 1;ix <= n;ix++)
				{
					cnod = this[ix] as GXmlDsgData;
					if(cnod.MustBeTracked)
					{
						cnod.FormatDeep();
					}
				}
			}
		}

		//'===============================================
		//Method UpdateData
		//'   just expand the node
		public override void UpdateData()
		{
			// Refreshing a design node only expands it; no state is reread from XML here.
			ExpandData();
		}

		//'===============================================
		//Method DeleteData
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool DeleteData()
		{
			// Always refuses deletion through this override. In this class, RemoveDesignData is
			// the method that removes a node together with its control.
			return(false);
		}

		//'===============================================
		//Method MarkeNode
		//'   mark the node for this ctrl if found
		public void MarkeNode(GSysControl ctrl)
		{
			GSysDataNode n;

			// Looks up the node whose tag is ctrl, with the true flag passed through unchanged; if
			// the lookup returns null, nothing is marked.
			n = FindTaggedNode(ctrl, true);
			if(n != null)
				n.Marked = true;

		}

		//'===============================================
		//Method DscAttr
		public int DscAttr()
		{
			// Requires an attached element; the Dsc attribute is converted by IntDsc.
			return(_xml.GetSAttr("Dsc").IntDsc());
		}

		//'===============================================
		//Method DscAttrS
		public GSysString DscAttrS()
		{
			return(_xml.GetSAttr("Dsc"));
		}

		//'===============================================
		//Method VerifyDsgName
		public GSysString VerifyDsgName(GSysString dsgnam,string def)
		{
			// Keeps dsgnam when it is set, non-empty and unused among this node's direct children;
			// otherwise derives a numbered name from def. Example: pasting an element named Name
			// when a sibling already has that name, with def TextBox, gives TextBox1 if that name
			// is free.
			if((dsgnam != null) && (!dsgnam.LenIs0()))
			{
				if(FindChildIdx(dsgnam) != 0)
				{
					return(NewDsgName((def)));
				}
				else
					return(dsgnam);
			}
			else
				return(NewDsgName(def));
		}

		//'===============================================
		//Method NewDsgName
		public GSysString NewDsgName(string dsgnam)
		{
			// Always appends a number, even when the bare name is free, and counts up from 1 until
			// no direct child carries the result. Example: with siblings Button1 and Button2, base
			// Button gives Button3. The loop ends because there are only finitely many children to
			// collide with.
			int i = 0;
			GSysString ret;

			do
			{
				i = i + 1;
				string nix = Convert.ToString(i);
				ret = new GSysString(dsgnam);
				ret.Concat(nix);
			}
			while(FindChildIdx(ret) != 0);
			return(ret);
		}

		//'===============================================
		//Method FindChildIdx
		//'  returns the index of the child with this xml element
		//'   >0 if found
		//'   ==0 if not found
		public uint FindChildIdx(GXmlElement xml)
		{
			GSysString nam = null;
			// Matches by the element's DsgName attribute, not by element identity, so any element
			// carrying the same name finds the same child.
			nam = xml.GetSAttr("DsgName");
			return(FindChildIdx(nam));
		}

		//'===============================================
		//Method FindChildIdx
		//'  returns the index of the child with this dsg name
		public uint FindChildIdx(GSysString dsgnam)
		{
            uint ix;
            bool bb;
            uint ret;

            uint cnt = DataCount;

            // A linear scan from position 1 that stops at the first sibling whose DsgName equals
            // dsgnam. Example: with siblings A, B and C, searching for B sets ix to 1 (miss) and
            // then 2 (hit), so 2 is returned; searching for D runs to ix 3 and returns 0. Since 0
            // is never a valid position, it doubles as not found.
            bb = cnt > 0;
            ix = 0;
            if (bb)
            {
                do
                {
                    ix++;
                    bb = GSysString.AreEqual((this[ix] as GXmlDsgData).DsgName, dsgnam);
                }
                while (!(bb || ix >= cnt));

                ret = bb ? ix : 0;
            }
            else
                ret = 0;

            return ret;
		}

		//'===============================================
		//Method ChildFound
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ChildFound(GSysString dsgnam)
		{
            // True exactly when FindChildIdx returns a position.
            return FindChildIdx(dsgnam) != 0;
           
		}

		//'===============================================
		//Method AddNamedChilds
		//'   the childs which are NOT visible controls,
		//'    somtimes they are defined as named fragments like theRuleSet
		public void AddNamedChilds()
		{
			// Re-appends to this element the elements of children that did not come from an
			// include, recursing into those children only. Included children and everything
			// beneath them are left out of the element.
			uint ix = 0;
			GXmlDsgData cnod = null;
			uint cnt = DataCount;

			if(cnt >= 1)
			{
				for(ix = 1;ix <= cnt;ix++)
				{
					cnod = this[ix] as GXmlDsgData;
					if(cnod.NoInclude)
					{
						_xml.AppendChild(cnod._xml);
						cnod.AddNamedChilds();
					}
				}
			}
		}

		//'===============================================
		//Method RemoveNamedChilds
		public void RemoveNamedChilds()
		{
			// Walks the children from last to first so each subtree is handled before its parent,
			// then asks this element to remove its own named children. Requires an attached
			// element at every level visited.
			uint cnt = DataCount;
			if(cnt >= 1)
			{
				do 
				{
					GXmlDsgData cnod = (GXmlDsgData)this[cnt];

					cnod.RemoveNamedChilds();
					cnt--;
				}
				while (cnt >= 1);
			}
			_xml.RemoveNamedChilds();
		}

		//'===============================================
		//Method PasteTop
		public void PasteTop(GXmlElement clone)
		{
			// Pastes each direct child element of clone in order; the clone's root element itself
			// is not pasted.
			uint ix = 0;
			System.Xml.XmlElement xml;
			GXmlElement e = null;
			uint cnt = (uint)clone.Childs;

			if(cnt >= 1)
			{
				for(ix = 1;ix <= cnt ;ix++)
				{
					xml = clone.NthXmlEle(ix);
					e = null;
					if(xml != null)
					{
						e =  new GXmlElement(xml);
					}
					if(e != null)
						Paste(e);
				}
			}
		}

		//'===============================================
		//Method DropData
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool DropData(IDragDropSource dds, uint eff)
		{
			uint ix = 0;
			GXmlElement droelem;
			System.Xml.XmlElement xml;
			GXmlElement ee = null;
			uint cnt;
			GXmlDsgData dpd;
			uint cnt1;

			// Nothing is pasted unless CanBeDropped accepts the source. Items are then read from
			// position 1 to ItemsToDrop, and items that are not GXmlDsgData or have no element are
			// skipped.
			bool result = CanBeDropped(dds, eff);
			if(result)
			{
				cnt1 = (uint)dds.ItemsToDrop;
				cnt = 1;
				if(cnt <= cnt1)
				{
					do 
					{
						dpd = (dds[cnt]) as GXmlDsgData;
                        if (dpd == null)
                            droelem = null;
                        else
                            droelem = dpd.GXmlEle;

						if(droelem != null)
						{

							// Only the child elements of each dropped item's element are pasted,
							// each as a deep copy, so the dragged source keeps its own elements.
							uint cnt2 = (uint)droelem.Childs;
							ix = 1;
							if(ix <= cnt2)
							{
								do 
								{
									xml = droelem.NthXmlEle(ix);
									ee = null;
									if(xml != null)
									{
										ee = new GXmlElement(xml);
									}
									if(ee != null)
										Paste(ee.CloneDeep());
									ix++;
								}
								while (ix <= cnt2);
							}
						}
						cnt++;
					}
					while (cnt <= cnt1);
				}
			}

			return(result);
		}

		//'===============================================
		//Method CanBeDropped
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanBeDropped(IDragDropSource dds, uint eff)
		{
			// Accepts a drop only when the lowest bit of eff is set and the first item is a design
			// node; later items are checked one by one in DropData.
			return(((eff & 1u) != 0) && (dds.FirstItemToDrop is GXmlDsgData));
		}


		//'===============================================
		//Method ExpandInclude
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ExpandInclude()
		{
			GXmlElement e = null;
			uint ix = 0;
			GXmlElement e1;
			System.Xml.XmlElement xml;
			GXmlElement child = null;
			GSysString nam;
			GSysString dnam;
			GSysString ndnam;

			// Nothing is loaded when the Include attribute is missing or empty. Otherwise its
			// value is passed to the manager's LoadGSysStr, and the text is imported into this
			// document under a Dialog top element.
			GSysString fn = _xml.GetSAttr("Include");
			if((fn != null) && (fn.Value.Length > 0) )
			{
			GSysString cont = Module1.GetDbsManager().LoadGSysStr(fn);
			e1 = _xml.Document.ImportTopKwdFromString(cont.Value,"Dialog"); 
			uint n = (uint)e1.Childs;
			for(ix = 1;ix <= n; ix++)
			{
				// Each appended child leaves e1, so the position is moved back by those gone.
				xml = e1.NthXmlEle(ix - (n - (uint)e1.Childs));
				child = null;
				if(xml != null)
				{
					child = new GXmlElement(xml);
				}
				if(child == null)
					continue;
				// The Inc mark is what later makes IsFromInc true for the node built from this
				// element. That excludes the node from FormatDeep and from AddNamedChilds.
				child.MakeSetAttrVal("Inc","Y");
				_xml.AppendChild(child);
				nam = child.Name;
				dnam = child.DsgNameAttr();
				// The imported element's name is the default base, so a clash on a Label element
				// yields Label1, Label2 and so on.
				ndnam = VerifyDsgName(dnam,nam.Value);
				child.MakeSetAttrVal("DsgName",ndnam.Value);
				ProcessNewChild(child);
			}

			// Runs after all imported children are processed, matching the ending of Paste.
			RemoveNamedChilds();
			
			}

			// Returns true whether or not an include was present or anything was added.
			return(true);
		}

		//'===============================================
		//Method ProcessNewChild
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ProcessNewChild(GXmlElement xml)
		{
			bool result = true;

			// GetXmlProp yields a position in the IdProp names. Any value without a case, such as
			// an unknown element kind, makes the method return false and adds nothing.
			switch(_Props.GetXmlProp(xml))
			{
				case (int)IdProp.PIdLabel:
					ProcessLabel(xml);
					break;
				case (int)IdProp.PIdTextBox:
					ProcessTextBox(xml);
					break;
				case (int)IdProp.PIdValueBox:
					ProcessValueBox(xml);
					break;
				case (int)IdProp.PIdGroupBox:
					ProcessGroupBox(xml);
					break;
				case (int)IdProp.PIdPanel:
					ProcessPanel(xml);
					break;
				case (int)IdProp.PIdButton:
					ProcessButton(xml);
					break;
				case (int)IdProp.PIdRadioButton:
					ProcessRadioButton(xml);
					break;
				case (int)IdProp.PIdCheckBox:
					ProcessCheckBox(xml);
					break;
				case (int)IdProp.PIdListBox:
					ProcessListBox(xml);
					break;
				case (int)IdProp.PIdComboBox:
					ProcessComboBox(xml);
					break;
				case (int)IdProp.PIdPairsComboBox:
					ProcessPairsComboBox(xml);
					break;
				case (int)IdProp.PIdFileNameBox:
					ProcessFileNameBox(xml);
					break;
				case (int)IdProp.PIdSVGPanel:
					ProcessSVGPanel(xml);
					break;
				case (int)IdProp.PIdSVGButton:
					ProcessSVGButton(xml);
					break;
				case (int)IdProp.PIdPictureBox:
					ProcessPictureBox(xml);
					break;
				case (int)IdProp.PIdDateTimeBox:
					ProcessDateTimeBox(xml);
					break;
				case (int)IdProp.PIdNumUpDownBox:
					ProcessNumUpDownBox(xml);
					break;
				case (int)IdProp.PIdTrackBar:
					ProcessTrackBar(xml);
					break;
				case (int)IdProp.PIdTextValueBox:
					ProcessTextValueBox(xml);
					break;
				case (int)IdProp.PIdWebBrowser:
					ProcessWebBrowser(xml);
					break;
				case (int)IdProp.PIdColorPicker:
					ProcessColorPicker(xml);
					break;
				case (int)IdProp.PIdValueBar:
					ProcessValueBar(xml);
					break;
				case (int)IdProp.PIdLabelTextBox:
					ProcessLabelTextBox(xml);
					break;
				case (int)IdProp.PIdValueTrackBar:
					ProcessValueTrackBar(xml);
					break;
				case (int)IdProp.PIdTable:
					ProcessTable(xml);
					break;
				case (int)IdProp.PIdComboColorPicker:
					ProcessComboColorPicker(xml);
					break;
				case (int)IdProp.PIdComboDashStyle:
					ProcessComboDashStyle(xml);
					break;
				case (int)IdProp.PIdComboLineWidth:
					ProcessComboLineWidth(xml);
					break;
				case (int)IdProp.PIdMenuTextBox:
					ProcessMenuTextBox(xml);
					break;
				case (int)IdProp.PIdSlcTable:
					ProcessSlcTable(xml);
					break;
				case (int)IdProp.PIdExtComboBox:
					ProcessExtComboBox(xml);
					break;
				case (int)IdProp.PIdExtTextBox:
					ProcessExtTextBox(xml);
					break;
				case (int)IdProp.PIdTabControl:
					ProcessTabControl(xml);
					break;
				case (int)IdProp.PIdTabPage:
					ProcessTabPage(xml);
					break;
				case (int)IdProp.PIdXmlTreeView:
					ProcessXmlTreeView(xml);
					break;
				case (int)IdProp.PIdDropDownButton:
					ProcessDropDownButton(xml);
					break;
				case (int)IdProp.PIdXmlEditControl:
					ProcessXmlEditControl(xml);
					break;
				case (int)IdProp.PIdPictureBox2:
					ProcessPictureBox2(xml);
					break;
				default:
					result = false;
					break;
			}
			return(result);
		}

		//'===============================================
		//Method ProcessLabel
		public GDsgLabel ProcessLabel(GXmlElement xml)
		{
			GDsgLabel e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			// Every Process method follows this pattern: the design name decides between creating
			// a new child and refreshing an existing one. Because of that, processing the same
			// element twice does not create a second control.
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgLabel(xml);
				d = e.DsgData;
				// The control type is recorded only on the creation path; an existing child keeps
				// the type it was created with.
				d.ControlType = IdProp.PIdLabel;
				// The new control joins this node's control first, and only then does its data
				// node get this node as parent and join the tree.
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				// If the sibling with this name holds a different control kind, the cast yields
				// null, nothing is reloaded, and null is returned.
				e = ((this[ix] as GXmlDsgData).BaseCtrl as GDsgLabel);
				if(e != null)
				{
					// Reapplies the element to the existing control instead of replacing it, so
					// the child keeps its place in the tree.
					e.StateFromXmlDoc(xml); 
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessPictureBox
		public GDsgPictureBox ProcessPictureBox(GXmlElement xml)
		{
			GDsgPictureBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgPictureBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdPictureBox;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = ((this[ix] as GXmlDsgData).BaseCtrl as GDsgPictureBox);
				if(e != null)
				{
					e.StateFromXmlDoc(xml); 
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessPictureBox2
		public GDsgPictureBox2 ProcessPictureBox2(GXmlElement xml)
		{
			GDsgPictureBox2 e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgPictureBox2(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdPictureBox2;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = ((this[ix] as GXmlDsgData).BaseCtrl as GDsgPictureBox2);
				if(e != null)
				{
					e.StateFromXmlDoc(xml); 
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessTextBox
		public GDsgTextBox ProcessTextBox(GXmlElement xml)
		{
			GDsgTextBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgTextBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdTextBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = ((this[ix] as GXmlDsgData).BaseCtrl as GDsgTextBox);
				if(e != null)
				{
					e.StateFromXmlDoc(xml);

				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessValueBox
		public GDsgValueBox ProcessValueBox(GXmlElement xml)
		{
			GDsgValueBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgValueBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdValueBox;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = ((this[ix] as GXmlDsgData).BaseCtrl as GDsgValueBox);
				if(e != null)
				{
					e.StateFromXmlDoc(xml); 
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessGroupBox
		public GDsgGroupBox ProcessGroupBox(GXmlElement xml)
		{
			GDsgGroupBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;

			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
                e = new GDsgGroupBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdGroupBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgGroupBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessPanel
		public GDsgPanel ProcessPanel(GXmlElement xml)
		{
            GDsgPanel e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;

			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgPanel(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdPanel;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgPanel;
                if (e != null)
                {
                    e.StateFromXmlDoc(xml);
                }
			}
			return(e);
		}

		//'===============================================
		//Method ProcessButton
		public GDsgButton ProcessButton(GXmlElement xml)
		{
			GDsgButton e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgButton(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdButton;
                AddControl(e);
                d.Parent = this;
                AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgButton;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);

				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessRadioButton
		public GDsgRadioButton ProcessRadioButton(GXmlElement xml)
		{
			GDsgRadioButton e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgRadioButton(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdRadioButton;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgRadioButton;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessCheckBox
		public GDsgCheckBox ProcessCheckBox(GXmlElement xml)
		{
			GDsgCheckBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgCheckBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdCheckBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgCheckBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);

				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessComboBox
		public GDsgComboBox ProcessComboBox(GXmlElement xml)
		{
			GDsgComboBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgComboBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdComboBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgComboBox;
                if (e != null)
                {
                    e.StateFromXmlDoc(xml);

                }
			}
			return(e);
		}

		//'===============================================
		//Method ProcessPairsComboBox
		public GDsgPairsComboBox ProcessPairsComboBox(GXmlElement xml)
		{
			GDsgPairsComboBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);

			if(ix == 0)
			{
				e = new GDsgPairsComboBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdPairsComboBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgPairsComboBox;
				if(e != null)
				{
                    e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessFileNameBox
		public GDsgFileNameBox ProcessFileNameBox(GXmlElement xml)
		{
			GDsgFileNameBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgFileNameBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdFileNameBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgFileNameBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessDateTimeBox
		public GDsgDateTimeBox ProcessDateTimeBox(GXmlElement xml)
		{
			GDsgDateTimeBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgDateTimeBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdDateTimeBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgDateTimeBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessTextValueBox
		public GDsgTextValueBox ProcessTextValueBox(GXmlElement xml)
		{
			GDsgTextValueBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgTextValueBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdTextValueBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgTextValueBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessNumUpDownBox
		public GDsgNumUpDownBox ProcessNumUpDownBox(GXmlElement xml)
		{
			GDsgNumUpDownBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgNumUpDownBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdNumUpDownBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgNumUpDownBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessTrackBar
		public GDsgTrackBar ProcessTrackBar(GXmlElement xml)
		{
			GDsgTrackBar e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgTrackBar(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdTrackBar;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgTrackBar;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessSVGPanel
		public GDsgSVGPanel ProcessSVGPanel(GXmlElement xml)
		{
			GDsgSVGPanel e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgSVGPanel(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdSVGPanel;
                AddControl(e);
                d.Parent = this;
    			AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgSVGPanel;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessSVGButton
		public GDsgSVGButton ProcessSVGButton(GXmlElement xml)
		{
			GDsgSVGButton e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgSVGButton(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdSVGButton;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgSVGButton;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		} 

		//'===============================================
		//Method ProcessWebBrowser
		public GDsgWebBrowser ProcessWebBrowser(GXmlElement xml)
		{
			GDsgWebBrowser e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgWebBrowser(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdWebBrowser;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgWebBrowser;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessColorPicker
		public GDsgColorPicker ProcessColorPicker(GXmlElement xml)
		{
			GDsgColorPicker e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgColorPicker(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdColorPicker;
                AddControl(e);
                d.Parent = this;
    			AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgColorPicker;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessValueBar
		public GDsgValueBar ProcessValueBar(GXmlElement xml)
		{
			GDsgValueBar e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgValueBar(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdValueBar;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgValueBar;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessLabelTextBox
		public GDsgLabelTextBox ProcessLabelTextBox(GXmlElement xml)
		{
			GDsgLabelTextBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgLabelTextBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdLabelTextBox;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgLabelTextBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessMenuTextBox
		public GDsgMenuTextBox ProcessMenuTextBox(GXmlElement xml)
		{
			GDsgMenuTextBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				// This kind is created through the manager's factory rather than a constructor;
				// the rest of the path matches the other Process methods.
				e = Module1.GetDbsManager().NewDsgMenuTextBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdMenuTextBox;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgMenuTextBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessValueTrackBar
		public GDsgValueTrackBar ProcessValueTrackBar(GXmlElement xml)
		{
			GDsgValueTrackBar e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgValueTrackBar(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdValueTrackBar;
                AddControl(e);
                d.Parent = this;
                AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgValueTrackBar;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}  

		//'===============================================
		//Method ProcessTable
		public GDsgTable ProcessTable(GXmlElement xml)
		{
			GDsgTable e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				// Tables, too, are created through the manager's factory before being attached
				// like any other child.
				e = Module1.GetDbsManager().NewDsgTable(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdTable;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgTable;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessSlcTable
		public GDsgSlcTable ProcessSlcTable(GXmlElement xml)
		{
			GDsgSlcTable e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgSlcTable(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdSlcTable;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgSlcTable;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessExtComboBox
		public GDsgExtComboBox ProcessExtComboBox(GXmlElement xml)
		{
			GDsgExtComboBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgExtComboBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdExtComboBox;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgExtComboBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessExtTextBox
		public GDsgExtTextBox ProcessExtTextBox(GXmlElement xml)
		{
			GDsgExtTextBox e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{

				e = new GDsgExtTextBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdExtTextBox;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgExtTextBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessTabControl
		public GDsgTabControl ProcessTabControl(GXmlElement xml)
		{
			GDsgTabControl e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgTabControl(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdTabControl;
                AddControl(e);
                d.Parent = this;
    			AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgTabControl;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessTabPage
		public GDsgTabPage ProcessTabPage(GXmlElement xml)
		{
			GDsgTabPage e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgTabPage(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdTabPage;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgTabPage;
                if (e != null)
                {
                    e.StateFromXmlDoc(xml);
                }
			}
			return(e);
		}

		//'===============================================
		//Method ProcessXmlTreeView
		public GDsgXmlTreeView ProcessXmlTreeView(GXmlElement xml)
		{
			GDsgXmlTreeView e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgXmlTreeView(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdXmlTreeView;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgXmlTreeView;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessXmlEditControl
		public GDsgXmlEditControl ProcessXmlEditControl(GXmlElement xml)
		{
			GDsgXmlEditControl e = null;
			GXmlDsgData d;
			uint ix;

			GSysString nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgXmlEditControl(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdXmlEditControl;
				AddControl(e);
				d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgXmlEditControl;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessDropDownButton
		public GDsgDropDownButton ProcessDropDownButton(GXmlElement xml)
		{
			GDsgDropDownButton e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgDropDownButton(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdDropDownButton;
                AddControl(e);
                d.Parent = this;
    			AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgDropDownButton;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		} 

		//'===============================================
		//Method ProcessComboColorPicker
		public GDsgComboColorPicker ProcessComboColorPicker(GXmlElement xml)
		{
			GDsgComboColorPicker e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgComboColorPicker(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdComboColorPicker;
                AddControl(e);
                d.Parent = this;
                AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgComboColorPicker;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessComboDashStyle
		public GDsgComboDashStyle ProcessComboDashStyle(GXmlElement xml)
		{
			GDsgComboDashStyle e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgComboDashStyle(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdComboDashStyle;
                AddControl(e);
                d.Parent = this;
                AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgComboDashStyle;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method ProcessComboLineWidth
		public GDsgComboLineWidth ProcessComboLineWidth(GXmlElement xml)
		{
			GDsgComboLineWidth e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				e = new GDsgComboLineWidth(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdComboLineWidth;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDsgComboLineWidth;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

        //'===============================================
		//Method ProcessListBox
        public GDef.GListBox  ProcessListBox(GXmlElement xml)
        {

			GDef.GListBox  e = null;
			GXmlDsgData d;
			uint ix;
			GSysString nam;
			nam = xml.GetSAttr("DsgName");
			ix = FindChildIdx(nam);
			if(ix == 0)
			{
				// The list box type comes from the GDef namespace, unlike the GDsg-prefixed kinds,
				// but it is processed the same way.
				e = new GDef.GListBox(xml);
				d = e.DsgData;
				d.ControlType = IdProp.PIdListBox;
                AddControl(e);
                d.Parent = this;
				AddData(d);
			}
			else
			{
				e = (this[ix] as GXmlDsgData).BaseCtrl as GDef.GListBox;
				if(e != null)
				{
					e.StateFromXmlDoc(xml);
				}
			}
			return(e);
		}

		//'===============================================
		//Method Paste
		public void Paste(GXmlElement clone)
		{
			// An element without a New attribute counts as new and is renamed to a unique sibling
			// name; an element whose New is false keeps its name. With a kept name that already
			// exists, processing reloads that sibling instead of adding one.
			if(clone.GetBoolAttr("New",true))
			{
				GSysString nam = clone.Name;
				GSysString dnam = clone.GetSAttr("DsgName");
				GSysString ndnam = VerifyDsgName(dnam, nam.Value);
				clone.MakeSetAttrVal("DsgName",ndnam.Value);
			}
			ProcessNewChild(clone);
			// Runs after every paste, so each pasted element goes through the same follow-up step
			// as included ones.
			RemoveNamedChilds();
		}

		//'===============================================
		//Method AttachBindInfo
		public void AttachBindInfo(GXmlElement bi)
		{
			GSysString bis = null;
			uint ix = 0;
			GXmlElement c;
			IBindable b;
            GXmlElement let;
            GXmlElement x = null;
            bool found;
            GSysString dsgnam;

            
			// Only nodes whose control is IBindable get bind info here, but the recursion below
			// runs for every child regardless.
			b = BaseCtrl as IBindable;
			if(b != null)
			{
				found = false;

				// The BindTo attribute names the bind info to use; it is null when no element is
				// attached.
				bis = (_xml == null) ? null : _xml.BindToAttr();

				if(bi != null)
				{
					if((bis != null) && (bis.Value.Length > 0))
					{

						// First choice: load BindTo as a source through the manager and import it
						// under a DialogInfoFragment top element. If that import returns an
						// element, it becomes the bind info and the lookups below are skipped.
						GSysString cont = Module1.GetDbsManager().LoadGSysStr(bis);
                        if (Module1.StringNotEmpty(cont))
						{
                            let = bi.Document.ImportTopKwdFromString(cont.Value, "DialogInfoFragment");
                            found = (let != null);

							if(found)
							{
								b.BindInfo = new GXmlBindInfo(let, this);
							}
						}
					}
					// Fallback when nothing was imported. With a BindTo name, search bi and then
					// the ancestors' bind info. Without one, look for an element named BindTo
					// under this element and then in the ancestors; a node with no element gets
					// nothing on that branch.
					if(!(found))
					{
						if((bis != null) && (bis.Value.Length > 0))
						{
							x = bi.FindGNamedXmlEle(bis);
							if(x == null)
								x = FindBindInfo(bis);
						}
						else
						{
							dsgnam = new GSysString("BindTo");
							x = null;
							if(_xml != null)
							{
								x = _xml.FindGNamedXmlEle(dsgnam);
								if(x == null)
									x = FindBindInfo(dsgnam);
							}
						}
						if(x != null)
						{
							b.BindInfo = new GXmlBindInfo(x, this);
						}

					}

				}

			}
			// Children are handled after this node, so their FindBindInfo calls can see the bind
			// info just attached here. When bi is null, no node in the subtree gets bind info.
			uint cnt = DataCount;
			if(cnt >= 1)
			{
				for(ix = 1;ix <= cnt; ix++)
				{
					(this[ix] as GXmlDsgData).AttachBindInfo(bi);
				}
			}
		}

		//'===============================================
		//Method DeleteDsgControls
		public uint DeleteDsgControls()
		{
			uint ix = 0;
			GXmlDsgData cld;
			uint n;
            uint ret = 0;

			// Disables this node's control and removes and disposes each child's control from it,
			// depth-first. Nothing happens when this node has no control, even if it has children.
			// The tree nodes themselves stay in place.
			System.Windows.Forms.Control bc = BaseCtrl;
			System.Windows.Forms.Control cbc;
			if(bc == null)
				n = 0;
			else
			{
				n =  DataCount;
				bc.Enabled = false;
			}
			if(n >= 1)
			{
				for(ix = 1;ix <= n;ix++)
				{
					cld = this[ix] as GXmlDsgData;
					// The count returned by the recursive call is discarded, so the result covers
					// only this node's direct children whose control was removed.
					cld.DeleteDsgControls();
					cbc = cld.BaseCtrl;
					if(cbc != null)
					{
						cbc.Enabled = false;
                        ret++;
						bc.Controls.Remove(cbc);
                        cbc.Dispose();
					}
				}
			}
			return(ret);
		}

		//'===============================================
		//Method CompareTo
        public override int CompareTo(System.Object obj)
		{
            // Orders nodes by design name using string.Compare, which is culture-sensitive. A
            // non-GXmlDsgData argument is reported through LogFatalError; if that call returns,
            // the name is compared with null, which ranks below any string, giving 1 for a named
            // node and 0 when both names are null.
            GXmlDsgData cd = obj as GXmlDsgData;
            if (cd == null)
            {
                Module1.LogFatalError(DrareNoClassId.GXmlDsgData, 1, 0);
            }
            return string.Compare(DsgNameS, (cd == null) ? null : cd.DsgNameS); 
		}

		//'===============================================
		//Method StateFromXmlDoc
		public virtual void StateFromXmlDoc(GXmlElement inxml)
		{
			ExecStateFromXmlDoc(inxml);
		}

		//'===============================================
		//Method StateToXmlDoc
		public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			ExecStateToXmlDoc(inxml, fmt);
		}

		//'===============================================
		//Method ExecStateFromXmlDoc
		//'   executes the state change from xml doc.
		//'   Attributes:
		//'       0:	DsgName
		//'       1:     XpoName
		//'   Childs: all xml child controls incl text first
		protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			uint n;
			uint ix;
			int iii;
			System.Xml.XmlElement xml;
			GXmlElement child = null;

			GSysString s;
			// A node without an element adopts inxml. Later name writes then go to that element's
			// attributes, and it stays the node's element.
			if(_xml == null)
				_xml = inxml;

			if(inxml == null)
				iii = 0;
			else
				iii = inxml.Attrs;
			// Attributes are visited by 1-based position and classified by GetXmlAttr; a null
			// inxml skips this loop.
			for(ix = 1;ix <= (uint)iii;ix++)
			{
				switch(_Props.GetXmlAttr(ix, inxml))
				{
					case (int)IdAttr.AIdDsgName:
						s = inxml.GetSAttr("DsgName");
						// Goes through the DsgName setter; once _xml is set, this writes the
						// attribute back onto the element.
						DsgName = s;
						break;
					case (int)IdAttr.AIdXpoName:
						s = inxml.GetSAttr("XpoName");
						XpoName = s;
						break;
					case (int)IdAttr.AIdStateDsc:
						s = inxml.GetSAttr("StateDsc");
						_StateDsc = s.IntDsc();
						break;
				}
			}
            if (inxml == null)
            {
                n = 0;
                iii = 0;
            }
            else
            {
                n = (uint)inxml.Childs;
                iii = inxml.Childs;
            }
			// Each child element is sent through ProcessNewChild, which builds or refreshes the
			// child node. Since new controls are built from their elements, the subtree is built
			// recursively as long as each control loads its own children.
			for(ix = 1; ix <= n;ix++)
			{
				xml = inxml.NthXmlEle(ix);
				child = null;
				if(xml != null)
				{
					child = new GXmlElement(xml);
				}
				ProcessNewChild(child);
			}
		}

		//'===============================================
		//Method ExecStateToXmlDoc
		protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			uint ix;
			int iii;
			GSysString s = null;

			if(inxml == null)
				iii = 0;
			else
				iii = inxml.Attrs;

			// Only DsgName is written back, and only when inxml already has an attribute that
			// GetXmlAttr classifies as DsgName; no attribute is added here.
			for(ix = 1;ix <= (uint)iii;ix++)
			{
				switch(_Props.GetXmlAttr(ix, inxml))
				{
					case (int)IdAttr.AIdDsgName:
						s = DsgName;
						inxml.MakeSetAttrVal("DsgName", s.Value);
						break;
				}
			}
		}

		//'===============================================
		//Property ToFmt
        private IXmlFormatted ToFmt
		{
			get
			{
                return (BaseCtrl as IXmlFormatted);
			}
		}

		//'===============================================
		//Method InitStatic
		private static void InitStatic()
		{
			// Enum.GetNames returns names in value order, so positions in these arrays match the
			// IdProp and IdAttr values the switches compare against.
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(GXmlDsgData.IdProp));
			_Props.Attrs = Enum.GetNames(typeof(GXmlDsgData.IdAttr));

		}

		//'===============================================
		//Method Dispose
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool a)
		{
			// With disposing true, zev clears the references and the finally block runs
			// base.Dispose(true) even if zev throws. The return inside the try keeps
			// base.Dispose(false) below from running as well.
			if(a)
			{
				try
				{
					zev();
					return;
				}
				finally
				{	
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}

	}
}
