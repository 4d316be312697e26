/*
 * Abstract data-bound button that links a control to a GSysDscData field through an XML bind-info
 * element and a GXmlDsgData that holds its design name and shared GSysCtrl. The bind info supplies
 * the field number and number format. LoadString and SaveString move text between that field and
 * the button, while CheckIsEnabled and GetNameFromList evaluate named children of the bind info.
 * DialogPage climbs the parent chain so that MustUpdate can ask the owning page to refresh.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;

	/*
		DataBoundButton class - Implements a dsg control with downlevel bboritems.
	*/

	public abstract  class DataBoundButton : GBaseButton, IBindable
	{

		//Constructor
		public DataBoundButton()
		{
			// If setup fails, the partly built control releases its resources before the exception
			// leaves the constructor.
			try
			{
				InitInst();
			}//try
			catch
			{
				base.Dispose(true); // all resources
				throw;
			}//exception
		}//Constructor


		public override GSysControl	GSysCtrl
		{
			get
			{
				return _DsgData.GSysCtrl;
			}
			set
			{
				_DsgData.GSysCtrl = value;
			}
		}

		public virtual bool  Dirty
		{
			get
			{
				return false;
			}
		}//Dirty


		public virtual bool     Bound
		{
			get
			{
				// Both the bind description and the data object are needed; either one alone
				// leaves the button unbound.
				return BindInfo != null && DscObj != null;
			}
		}//Bound


		public virtual 	GSysDialogPage	DialogPage
		{
			get
			{
				// A parent that is itself bindable is asked in turn, so nested bindable containers
				// resolve to the page above them; a parent of any other kind that is not a page
				// yields null.
				IBindable  semhom = Parent as IBindable;
				return semhom == null? Parent as GSysDialogPage: semhom.DialogPage;
			}
		}


		public virtual int   DscId
		{
			get
			{
				// Zero means no field, and LoadString and SaveString then treat the button as
				// unbound.
				int dsc = 0;
				if(BindInfo != null)
					dsc = BindInfo.Dsc;
				return dsc;
			}
		}		//DscId

		public virtual int	 StateDsc
		{
			get
			{
				return DsgData.StateDsc;
			}
		}		//StateDsc


		public virtual NumberFormat  NumFmt
		{
			get
			{
				NumberFormat  fmt = null;
				if(BindInfo != null)
				{
					fmt = BindInfo.NumFmt;
				}
				return fmt;
			}
		}		//NumFmt

		public virtual GXmlElement	BindInfoGXmlE
		{
			get
			{
				return  BindInfo.GXmlEle;
			}
		}//BindInfoGXmlE


		public virtual GXmlDsgData 	DsgData
		{
			get
			{
				return _DsgData;
			}
		}//DsgData


		public virtual GSysString  XpoName
		{
			get
			{
				return DsgData._XpoName;
			}
		}//XpoName


		public virtual string  XpoNameS
		{
			get
			{
				return XpoName.Value;
			}
		}//XpoNameS


		public virtual GSysString   DsgName
		{
			get
			{
				return  DsgData.DsgName;
			}

			set
			{
				DsgData.DsgName = value;
			}
		}//DsgName

		public virtual string	DsgNameS
		{
			get
			{
				return DsgName.Value;
			}
			set
			{
				DsgData.DsgNameS = value;
			}
		}//DsgNameS


		public virtual GXmlBindInfo	BindInfo
		{
			get
			{
				return _BindInfo;
			}
			set
			{
				_BindInfo = value;
			}
		}


		public virtual bool	Ready
		{
			get
			{
				return  _Ready;
			}

			set
			{
				_Ready = value;
			}
		}


		public virtual bool  UpdImm
		{
			get
			{
				return  _UpdImm;
			}

			set
			{
				_UpdImm = value;
			}
		} //UpdImm


		public virtual	GSysDscData	DscObj
		{
			get
			{
				return  _DscObj;
			}

			set
			{
				_DscObj = value;
			}
		} //DscObj


		//UseBindInfo
		public abstract void  UseBindInfo(GXmlElement  bixml);


		public virtual unsafe string	GetValue(bool*  ok, bool*  b, double*  v, int*  i)
		{
			return null;
		}


		public virtual bool  SetValue(double  v, string  s, string  t)
		{
			return false;
		}//SetValues


		public virtual void  ClearControlData()
		{
		}//ClearControlData


		//Reload
		public virtual	void	Reload()
		{
		}//Reload


		/*SetAppearance - lets a control change its appearance by value of some string */
		public virtual void		SetAppearance(string  a)
		{
		}//SetAppearance



		public abstract bool	SaveBoundData();


		//LoadBoundData
		public abstract void	LoadBoundData();


		/// <summary>
		/// Assumes BindInfo has been set; CheckBoolNode, CheckIsEnabled and GetNameFromList all
		/// reach the bind info through here.
		/// </summary>
		public virtual  GXmlElement		FindInBindInfo(string  s)
		{
			return  BindInfo.FindNamedXmlEle(s);
		}//FindIBindInfo


		private void  InitInst()
		{
			_DsgData = new GXmlDsgData(this);
			_DsgData.IsLeaf = true;
			_BindInfo = null;
			_DscObj = null;
			_Ready = false;
			_UpdImm = false;
		}//InitInst


// DataBoundButton::CheckBoolNode - is VALUE the given set?
		public unsafe bool  CheckBoolNode(string node, GSysString  s, bool*  yes)
		{
			GXmlElement xe = FindInBindInfo(node);
			if(xe != null && xe.EvaluateBoolXpr(s, yes))
				return true;
			return false;
		}//CheckBoolNode

		public	GSysString	LoadString()
		{
			GSysString  ica = null;
			int dsc = DscId;
			if(Bound && dsc != 0)
			{
				ica = DscObj.ToString(dsc, NumFmt);
			}
			return ica;
		}//LoadString


		public bool			SaveString(string  s)
		{
			int dsc = DscId;
			// The checks run in order and stop at the first failure, so StringOk validates the
			// text before StringToAnyFld writes it, and rejected text never reaches the field.
			if(dsc != 0
				&& Bound
				&& DscObj.SaveDataEnabled
				&& DscObj.StringOk(dsc, s)
				&& DscObj.StringToAnyFld(dsc, NumFmt, s))
				return true;
			return false;
		}//SaveString


		public	void		MustUpdate()
		{
			GSysDialogPage  dlg = DialogPage;
			if(dlg != null)
			{
				dlg.MustUpdate();
			}//has dialogpage
		}//MustUpdate


		public unsafe bool	CheckIsEnabled(GSysString  s, bool*  yes)
		{
			// IsEnabled wins when it exists and evaluates; otherwise IsDisabled is used and its
			// result is inverted, so an IsDisabled result of true reports yes as false.
			bool  found = CheckBoolNode("IsEnabled", s, yes);
			if(!found)
			{
				found = CheckBoolNode("IsDisabled", s, yes);
				if(found)
					*yes = !*yes;
			}
			return found;
		}//IsEnabled


		public GSysString	GetNameFromList(GSysString  dscs, string  listnam, string  itemnam)
		{
			GSysString  foundstr = null;

			/* key good? */
			if(dscs != null)
			{
				// Shortens the key to the length TrimCharLen reports for spaces; a key that is
				// empty afterwards is used neither as a fallback nor for the item lookup.
				dscs.NewLen(dscs.TrimCharLen((uint)' '));
			}//has dscs
			if(dscs != null && dscs.Value.Length > 0)
			{
				foundstr = dscs;
			}//has non zero

						/* First try locally loaded file */
			GXmlElement  sharxml = FindInBindInfo(listnam);
			GXmlElement  listxml = sharxml;
			if(listxml != null)
			{
				/* doc loaded, good */
				GSysString  list2nam = listxml.GetSAttr("QdsName");
				// A QdsName attribute redirects the lookup to an element of the same name inside a
				// system string loaded through the database manager; if that string does not parse
				// or lacks the element, only the key fallback can be returned.
				if(list2nam.LenNot0())
				{
					GXmlElement  thatxml = GXmlElement.TopFromString(Module1.GetDbsManager().LoadSysStr(list2nam.Value));
					listxml = thatxml == null? null: thatxml.FindNamedXmlEle(listnam);
				}//has export to other file
				if(listxml != null)
				{
					if(dscs != null && dscs.Value.Length > 0)
					{
						GXmlElement  itemxml = listxml.FindNamedXmlEleAttr(itemnam, "Key", dscs.Value);

						if(itemxml != null)
						{
							foundstr = itemxml.GetValueAttr();
						}// item thats keyed
					}//looking further now
					// The default replaces only the key fallback, never a value found by key: with
					// key "A1" and no matching item, a non-empty default is returned and an empty
					// one leaves "A1".
					if(foundstr == null || object.ReferenceEquals(foundstr, dscs))
					{
						GSysString  defstr = listxml.GetSAttr(itemnam);
						if(foundstr == null || (defstr != null && defstr.LenNot0()))
							foundstr = defstr;
					}// has default
				}//has listnode
			}//has list node
			return foundstr;
		}//GetNameFromList

		private GXmlDsgData   _DsgData;
		private GXmlBindInfo  _BindInfo;
		private GSysDscData   _DscObj;
		private bool          _Ready;
		private bool          _UpdImm;
	}//DataBoundButton
