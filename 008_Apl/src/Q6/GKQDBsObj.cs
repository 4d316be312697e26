/*
 * A database object is edited field by field through a mask page. The abstract GQMaskPage keeps
 * the text of the active cell in an unmanaged buffer, _ActiveCellContent. Keystrokes, clipboard
 * and menu actions edit that buffer, and each edit repaints the cell. GQEditObjPage binds the page
 * to a GKQDBDscObj that it loads by name. Before it switches or reloads objects, it calls
 * SaveActiveCell and then ActiveObj.Save. The order matters, because edits reach the object only
 * through the active-cell buffer.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DBs;
using GSys;

namespace Q6
{
	public abstract class GQMaskPage : GSysMaskPage
	{
		protected GQDscData _QMaskObj;
		protected unsafe KQDBMsk* _Mask;
		/// <summary>
		/// Unmanaged buffer allocated in InitInst. Insert, delete, paste, copy and drag all work on
		/// this buffer. GetCellString returns it for the active descriptor instead of reading the
		/// object, so unsaved edits stay visible.
		/// </summary>
		private unsafe KStr * _ActiveCellContent;
		/// <summary>
		/// Set by InsertChar, DeleteChar and paste, and cleared by LoadActiveCell.
		/// </summary>
		private bool _ActiveCellDirty;
		protected Type _TypeOfItems;
		/// <summary>
		/// MaskOk needs this flag and a non-null _Mask. ShowJustLoaded sets the flag back to false.
		/// </summary>
		protected bool _MaskLoaded;

		public abstract void ReLoadObjectFromDB();

		public GQMaskPage( GXmlElement xml) : base()
		{
			InitInst();
			if (xml != null)
				ExecStateFromXmlDoc( xml);
		}
		public GQDscData ActiveObj
		{
			get { return _QMaskObj; }
			protected set { _QMaskObj = value;}
		}
		public override bool ActiveObjOk
		{
			get {return (_QMaskObj as GQDscData) != null;}
		}
		public unsafe bool MaskOk
		{
			get {return _MaskLoaded && (KQDBMsk*)_Mask != null;}
		}
		public override bool IsDragDropDestination
		{
			get {return true;}
		}
		public override int ItemsToDrop
		{
			get
			{
				unsafe
				{
					// Only the active cell's text can be dragged, so the count is 0 for an empty
					// cell and 1 otherwise.
					return _ActiveCellContent->Len != 0 ? 1 : 0;
				}
			}
		}
		public override Object FirstItemToDrop
		{
			get {return get_NthItemToDrop(1);}
		}
		/// <summary>
		/// The index is 1-based; any index other than 1 gives null.
		/// </summary>
		public override Object get_NthItemToDrop(uint i)
		{
			string s = null;
			unsafe
			{
				if ( i == 1)
					s = new string( _ActiveCellContent->Data);
			}
			return s;
		}
		public override Type TypeOfItems
		{
			get {return _TypeOfItems;}
			set {_TypeOfItems = value;}
		}
		public override int CharColumns
		{
			get {return 1024;}
		}
		public override uint ActiveLineLen
		{
			get {return (uint)CharColumns;}
		}
		public override uint ActiveLine
		{
			get
			{
				unsafe
				{
					// ActiveCell is 1-based and is clamped so that 0 maps to FldL[0]. For example,
					// ActiveCell 3 with 2 header lines gives 2 + FldL[2].fn. The result is 0 when
					// the mask is not usable.
					return MaskOk ? (uint)(_HdrLines + _Mask->FldL[(int)ActiveCell > 0 ? (int)ActiveCell-1 : 0].fn) : (uint)0;
				}
			}
		}
		public override int ActiveCharPos
		{
			get {return ActiveCellToCharPos();}
		}
		public override string NthLine( int line,  int fc,  int vc)
		{
			return this[(uint)line].S;
		}
		/// <summary>
		/// Reports a section with begin 1 after end 0, which is an empty range, and no text.
		/// </summary>
		public override unsafe string NthLineSec( int line,  int *bgn,  int *end)
		{
			*bgn = 1;
			*end = 0;
			
			return null;
		}
		public override Brush LineBackBrush( int line )
        {
            return Brushes.White;
        }
        public override Brush LineForeBrush( int line)
        {
            return Brushes.Black;
        }
		public void PaintLine( int line)
		{
			PaintActiveCell();
		}
		public override bool CanUpdCursorPos()
		{
			return MaskOk;
		}
		public override unsafe int GetCellDsc( int i)
		{
			return MaskOk ? _Mask->NthFldDsc( i) : 0;
		}
		public override int GetValidDragDropDst (DragEventArgs ea, IDragDropSource dds)
		{
			return 1;
		}
		public override bool ValidDragDropSource (DragEventArgs ea, IDragDropSource dds)
		{
			bool b = dds != null;

			// Only sources whose first item is a string are accepted.
			if( b) b = dds.FirstItemToDrop as string != null;
			
			return b;   
		}
		public override ActionCode get_ActionEnabled( MenuActionId i)
		{
			ActionCode ac = ActionCode.Skip10;

			// Actions are matched by their offset from SelectAll. The listed offsets get Do and
			// every other action gets Skip10.
			switch( i - MenuActionId.SelectAll)
			{
			case 0:
			case 7:
			case 13:
			case 19:
			case 26:
			case 27:
				   ac = ActionCode.Do;
				   break;
			}
			return ac;
		}
		public override unsafe bool HandleMenuItemAction(GSysMenuItem mi,GMenuItemActionInfo ai)
		{
			bool ok = true;
			// Actions are matched by their offset from Reload. Offsets 0 and 51 do nothing but
			// still return true. An offset not listed returns false and signals that no action was
			// taken.
			switch ( ai.ActionId-MenuActionId.Reload)
			{
			case 0: 
				break;
			case 9:
				ReLoadObjectFromDB();
				break;
			case 15:
				SaveObjectInDB();
				break;
			case 21:
			case 22:
				CutActiveCell();
				break;
			case 27:
			case 28:
				CopyActiveCell();
				break;
			case 33:
			case 34:
				GString s = GString.FromClipBoard();
				// An empty clipboard or a read-only object leaves the cell untouched, yet the
				// action still counts as handled.
				if (s == null || (ActiveObj != null && ActiveObj.IsReadOnly))
					break;
				_ActiveCellDirty = true;
				// The clipboard text goes into the active-cell buffer as ASCII, and then the
				// cursor moves to the start of the cell.
				s.ToAscii( (KString*)_ActiveCellContent);
				ActiveCellCharPos = 0;
				PaintActiveCell();
				break;
			case 40:
			case 41:
				DeleteActiveCell();
				break;
			case 46:
				ReLoadActiveCell();
				PaintActiveCell();
				break;
			case 51:
				break;
			// Writes the cell back, raises DscObjChanged, then repaints and repositions the
			// cursor.
			case 70:
				SaveActiveCell();
				DscObjectChanged();
				PaintAll();
				UpdCursorPos();
				break;
			default:
				ok = false;
				GQMLRoot.wrl().SignalNoAction();
				break;
			}
			return ok;
		}
		public override void DscObjectChanged()
		{
			ObjChanged(0);
		}
		public void ObjChanged( int col)
		{
			// Column 0 is what DscObjectChanged passes. The event is raised only if it has
			// subscribers.
			DscObjChangedEventArgs ea = new DscObjChangedEventArgs( PId, ActiveObj, col);

			if (DscObjChanged != null)
				DscObjChanged( this, ea);
		}
		public event __Delegate_DscObjChanged DscObjChanged;
		public event __Delegate_StartIp  StartIp;
		protected void Go( int kyc)
		{
			Go( kyc, 0);
		}
		public void Go( int kyc,  int sc)
		{
			// Carries the page id, kyc and sc to StartIp subscribers. With no subscriber, nothing
			// happens.
			StartIpEventArgs ea = new StartIpEventArgs( PId, kyc, sc);
			
			if (StartIp != null)
				StartIp( this, ea);
		}
		public override void MakeTopPage()
		{
			base.MakeTopPage();
			PaintAll();
		}
		public void WaitForUserInput()
		{
			WaitForResume();
		}
		public virtual unsafe void InsertChar( char ch)
		{
			if (_Mask != null && !ActiveObj.IsReadOnly)
			{
				// The character goes in at the cursor, and the cursor then moves one place right.
				int cpos = base.ActiveCellCharPos;

				AInsertCharAt( (KString*)_ActiveCellContent, (uint)cpos, ch);
				_ActiveCellDirty = true;
				ActiveCellCharPos = cpos+1;
				PaintActiveCell();
			}
		}
		public virtual unsafe void DeleteChar( bool left)
		{
			if (_Mask != null && !ActiveObj.IsReadOnly)
			{
				int cpos = ActiveCellCharPos;
				int len = (int)ADeleteCharAt((KString *)_ActiveCellContent,(uint)cpos,left ? -1 : 1);
				
				_ActiveCellDirty = true;

				// A backspace moves the cursor back one place and a forward delete keeps it. The
				// result is clamped to the range 0 to len, the new length. For example, backspace
				// at cpos 0 gives -1, which clamps to 0, and backspace at cpos 4 with len 3 gives
				// 3.
				int scps = left ? cpos-1 : cpos;

				int ecps = scps < len ? scps : len;
				int np = ecps <= 0  ? 0 : ecps;
                
				ActiveCellCharPos = np;
				PaintActiveCell();
			}
		}
		public virtual uint CutActiveCell()
		{
			CopyActiveCell();
			return DeleteActiveCell();
		}
		public int ActiveCharPosToCell()
		{
			return 0;
		}
		public override uint MoveCharPosInCell( uint chapos,  bool curt)
		{
			return chapos;
		}
		public bool NextCharPos()
		{
			return  ChangeCellCharPos( 1);
		}
		public bool PrevCharPos()
		{
			return ChangeCellCharPos( -1);
		}
		public bool ChangeCellCharPos( int delta)
		{
			// Clamps the new position into the range 0 to the cell length. For example, with len
			// 5, pos 5+1 becomes 5 and pos 0-1 becomes 0. The result of ScrollCharPosInVArea is
			// returned, and GoToNextColumn repaints everything when it is true.
			int p = ActiveCellCharPos +  delta;
			int len = (int)CellLen( 0, ActiveCellDsc);
			int ap = p <= 0 ?  0 : p;
			int np = ap < len ? ap : len;

			ActiveCellCharPos = np;
			return ScrollCharPosInVArea( );
		}
		public bool NextCell()
		{
			return  ChangeActiveCell( 1);
		}
		public bool PrevCell()
		{
			return ChangeActiveCell( -1);
		}
		public unsafe uint GetCellString( int dsc, KString *s)
		{
			if( dsc == ActiveCellDsc)
				*s = *(KString *)_ActiveCellContent;
			else LoadCellContent( dsc, s);
			return (uint)s->Len;
		}
		public unsafe uint LoadCellContent( int dsc, KString *s)
		{
			// Strings are copied directly, while integer and double fields are formatted through
			// the mask. For any other field type, s is left as it was and its existing length is
			// returned.
			switch( ActiveObj.GetFldType( dsc))
			{
			case (int)KESqlT.C_:
				ActiveObj.GetKSVal( dsc, s);
				break;
			case (int)KESqlT.H_:
				int i = ActiveObj.GetIVal( dsc);
				GetMskFromsi( _Mask, dsc, i, s);
				break;
			case (int)KESqlT.F_:
				double x = ActiveObj.GetRVal( dsc);
				GetMskFromsf( _Mask, dsc, x, s);
				break;
			}
			return (uint)s->Len;
		}
		public override unsafe uint LoadActiveCell( int dsc)
		{
			_ActiveCellDirty = false;
			return LoadCellContent( dsc, (KString *)_ActiveCellContent);
		}
		public override void ResetSelecting()
		{
			_LastSelecting = _Selecting;
			_Selecting = Selecting.Cursor;
		}
		public override void GoToNextLine(KeyEventArgs ea, int up)
		{

			// A negative up moves to the previous cell, and zero or a positive value moves to the
			// next. The ea argument plays no part.
			if( up < 0)
				PrevCell();
			else NextCell();

			PaintAll();
			UpdCursorPos();
		}
		public override void GoToFiLaLine(KeyEventArgs ea, bool fi)
		{
		}
		public override void GoToFiLaColumn(bool fi)
		{
		}
		public override void GoToNextColumn(bool left)
		{
			if( left)
			{
				if (PrevCharPos())
					PaintAll();
				UpdCursorPos();
			}
			else
			{
				if (NextCharPos())
					PaintAll();
				UpdCursorPos();
			}
		}

		public override void SaveObjectInDB()
		{

		}
		protected override void OnPaint( PaintEventArgs ea)
		{
			if ( ActiveObjOk)
				DoPaint( ea);
			else
			{
				SetHVScroll();
				PaintEditAreaFrame( ea);
			}
		}
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			if (MaskOk)
			{
				FocusInOnPage();
				// The Y position gives the line, which is clamped into range, and the X position
				// gives the character position. Together they select the cell.
				int il = CsrLine( ea.Y);

				il = MakeLineInRange( il);

				int cpos = CsrCharPos(ea.X);

				this.ChangeActiveCellAbs(il,cpos);
				PaintAll();
			}
			base.OnMouseDown (ea);
		}
		protected override void OnKeyDown(KeyEventArgs ea)
		{
			if (ea.Handled == false)
			{
				// The key is marked handled first, and the default case clears the flag again, so
				// the base class still sees keys that are not handled here. Ctrl+Backspace empties
				// the whole cell.
				ea.Handled = true;
				switch ( ea.KeyCode)
				{					
				case Keys.Back:
					if( CtrlDown)
						DeleteActiveCell();
					else DeleteChar( true);
					break;
				case Keys.Delete:
					DeleteChar( false);
					break;
				case Keys.F5:
					// F5 is sent on as the Paint action through HandleMenuItemAction, as if it
					// came from an accelerator.
					GMenuItemActionInfo ai = new GMenuItemActionInfo( MenuItemActionBy.Accelarator);
					ai.ActionId = MenuActionId.Paint;
					HandleMenuItemAction( null, ai);
					break;
				default:
					ea.Handled = false;
					break;
				}
				
			}
			
			base.OnKeyDown (ea);
		}
		protected override void OnKeyPress(KeyPressEventArgs ea)
		{
			if (ea.Handled == false)
			{
				ea.Handled = true;
				GMenuItemActionInfo ai = new GMenuItemActionInfo( MenuItemActionBy.Accelarator);
				char ch = ea.KeyChar;

				switch( ch)
				{
				case (char)KKey.A_CTRL_C:
					ai.ActionId = MenuActionId.CopyToClip;
					HandleMenuItemAction(null,ai);
					break;
				// Tab moves to the next cell.
				case '\u0009':
					NextCell();
					PaintAll();
					UpdCursorPos();
					break;
				case (char)KKey.A_CTRL_V:
					ai.ActionId = MenuActionId.PasteFromClip;
					HandleMenuItemAction(null,ai);
					break;
				case (char)KKey.A_CTRL_X:
					ai.ActionId = MenuActionId.CutActiveCell;
					HandleMenuItemAction(null,ai);
					break;
				default:
					// A character is inserted and marked handled only when InsertCharOk accepts it
					// and the object is writable.
					ea.Handled = InsertCharOk( ch) && !ActiveObj.IsReadOnly;
					if (ea.Handled)
						InsertChar( ch);
					break;
				}
			}
			
			base.OnKeyPress (ea);
		}
		[System.Runtime.CompilerServices.IndexerName("MskLineAtn")]
		protected unsafe GString this[uint n]
		{
			// The index is 1-based; n = 0 would give index -1.
			get {return _MaskLines[(int)n-1] as GString;}
		}


		private unsafe void InitInst()
		{
			ActiveObj = null;
			_Mask = null;
			_MaskLoaded = false;
			// The pointer returned by Init replaces the allocated one, in the same way as the
			// GKQNam constructor.
			_ActiveCellContent = (KStr *)Marshal.AllocHGlobal( sizeof(KStr));
			_ActiveCellContent = (KStr *)_ActiveCellContent->Init( 1);
		}

		private unsafe uint CopyActiveCell()
		{
			uint uw = 0;
			if (_Mask != null)
			{
				// Only a non-empty cell is copied. The method returns the copied length, which is
				// 0 when there is no mask or the cell is empty.
				unsafe{ uw = (uint)_ActiveCellContent->Len;}
				if (uw != 0)
				{	
					unsafe{System.Windows.Forms.Clipboard.SetDataObject(new string(_ActiveCellContent->Data));}
				}
			}
			return uw;
		}

		public delegate void __Delegate_DscObjChanged( object sender, DscObjChangedEventArgs ea);
		public delegate void __Delegate_StartIp( object sender, StartIpEventArgs ea);
	}
	public class GQEditObjPage : GQMaskPage
	{		
		/// <summary>
		/// This instance is kept so that RemoveDelegates can take the same delegate off
		/// AttnObjChanged.
		/// </summary>
		GQDBsEvntDispatcher.__Delegate_AttnObjChanged _AttnObjChangedDlg;

		public new GKQDBDscObj ActiveObj
		{
			get { return _QMaskObj as GKQDBDscObj;}
			set { _QMaskObj = value;}
		}

		public override void BeforeDeletePage()
		{
			// The page unsubscribes from the dispatcher before the base class deletes it.
			RemoveDelegates();
			base.BeforeDeletePage ();
		}
		
		public void OnAttnObjChanged( object sender, TreeViewSelectChangeEventArgs ea)
		{
			// The current cell and object are saved first. A path item at index 1 that is not a
			// name node then leaves the current object in place.
			SaveActiveCell();
			if (ActiveObjOk)
				ActiveObj.Save();
			
			GQDBsNameDataNode n = ea._PathBuffer.get_ItemTag( 1) as GQDBsNameDataNode;

			if( n != null)
			{
				GKQName t = n.ToGKQName();
				LoadNewObject( t);
			}
		}
		public void MaskObjectChanged()
		{
		}

		public override void SaveObjectInDB()
		{
			if (ActiveObjOk)
			{
				SaveActiveCell();
				ActiveObj.Save();
				// Marks the page clean and updates the read-only or read-write display after
				// saving.
				ShowJustLoaded();
			}
		}
		public override void ReLoadObjectFromDB()
		{
			SaveActiveCell();
			if (ActiveObjOk)
			{
				// The object is built again from the database under its current name. If loading
				// fails, the old object stays active.
				GKQName oldnam = ActiveObj.ToGKQName();
				LoadNewObject( oldnam);
			}
		}
		public void AddDelegates()
		{
			_AttnObjChangedDlg = new GQDBsEvntDispatcher.__Delegate_AttnObjChanged( OnAttnObjChanged);
			GQMLRoot.wrh().AttnObjChanged += _AttnObjChangedDlg;
		}
		public unsafe void UseObject( KQName *name, KQName *msknam)
		{
			// When called from another thread, the names are wrapped as GKQName and the work runs
			// on the control's thread through Invoke. Otherwise it runs directly.
			if( InvokeRequired)
			{
				Object[] args = new Object[2];
				args[0] = new GKQName( name);
				args[1] = new GKQName( msknam);
				Invoke( new UseObjectDlg(ExecUseObject), args);
			}
			else
			{
				UseObjectDlg dlg = ExecUseObject;
                dlg.Invoke( new GKQName( name), new GKQName( msknam));
			}
		}

		protected override void OnKeyDown(KeyEventArgs ea)
		{
			// The Execute key saves the object, drops it and calls Resume. Ctrl+B does the same in
			// OnKeyPress.
			if( ea.Handled == false && ea.KeyCode == Keys.Execute)
			{
				ea.Handled = true;
				SaveObjectInDB();
				ActiveObj = null;
				Resume();
			}
			base.OnKeyDown (ea);
		}
		protected override void OnKeyPress(KeyPressEventArgs ea)
		{
			if (ea.Handled == false)
			{
				// Other characters stay unhandled, so GQMaskPage.OnKeyPress processes them.
				if ( ea.KeyChar != (char)KKey.A_CTRL_B)
					ea.Handled = false;
                else
				{
					ea.Handled = true;
					SaveObjectInDB();
					ActiveObj = null;
					Resume();
				}
			}
			
			base.OnKeyPress (ea);
		}
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			// Focus is taken even when the base class ignores the click because the mask is not
			// usable.
			FocusInOnPage();
			base.OnMouseDown (ea);
		}
		protected bool LoadNewObject( GKQName newnam)
		{
			
			GKQDBDscObj no = GKQDBDscObj.InitQDBObj( newnam.Name());
			// A null result from InitQDBObj or a failed Load leaves ActiveObj unchanged. The page
			// is still repainted and false is returned.
			bool ok = no != null && no.Load();

			if (ok)
			{
				MakeTopPage();
				ActiveObj = no;
				P1Text = newnam.DBsAndType;
				P10Text = newnam.NameToString();
				ShowJustLoaded();
			}
            PaintAll();
            return ok;
		}
		
		protected void ShowJustLoaded()
		{
			ShowClean();
			if (ActiveObj.IsReadOnly)
				ShowReadOnly();
			else ShowReadWrite();
			UpdContainerHeader();
			// After this, MaskOk reports false until _MaskLoaded is set true again.
			_MaskLoaded = false;
		}

		private void InitInst()
		{
			_AttnObjChangedDlg = null;
		}

		private void RemoveDelegates()
		{
			if ( _AttnObjChangedDlg != null)
				GQMLRoot.wrh().AttnObjChanged -= _AttnObjChangedDlg;
		}
		private void ExecUseObject( GKQName newnam, GKQName msknam)
		{
			
			SaveActiveCell();
			if (ActiveObjOk)
				ActiveObj.Save();

			// When the new object cannot be loaded, Resume is called so that a waiting caller can
			// continue.
			if ( ! LoadNewObject( newnam))
				Resume();
		}

		private delegate void UseObjectDlg( GKQName newnam, GKQName msknam);

	}
}
