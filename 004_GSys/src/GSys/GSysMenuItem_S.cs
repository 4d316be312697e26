/*
 * Defines an owner-drawn Windows Forms menu item that links each item to an action id and draws
 * its own background, icon or checkmark, text and shortcut. When a menu pops up or an item is
 * selected, FindTarget picks the action target from the owning main or context menu.
 * UpdChildsState then calls UpdState on each direct child, which asks the target through IsEnabled
 * and sets Enabled, Checked, Visible and any linked toolbar button. A click on a leaf sends its
 * action id to the same target. OnMeasureItem stores the item height in _height, and the icon and
 * checkmark painters use it later. Name tables built once in the static constructor map strings to
 * enum values.
 */
using System;

using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace GSys
{
	public partial class GSysMenuItem : MenuItem , IIsNamed , IXmlFormatted
	{
		/// <summary>
		/// Turns the Shortcut value into display text such as "Ctrl+S" for ShortcutText.
		/// </summary>
		private static TypeConverter KEY_CONVERTER = TypeDescriptor.GetConverter(typeof(Keys));
		private static Control DUMMY = new Control();
		/// <summary>
		/// Shared by every item and computed once when the type is initialized; only
		/// ColorGroup.Update recomputes it.
		/// </summary>
		private static ColorGroup COLORS = new ColorGroup();

		private static int HEIGHT = SystemInformation.MenuHeight - 1;
		/// <summary>
		/// Layout derives from the system small-icon width: with 16, ICON_SIZE is 21 and
		/// STRIPE_WIDTH is 26, the left band the icons are centred in.
		/// </summary>
		private static int BITMAP_SIZE = SystemInformation.SmallIconSize.Width;
		private static int ICON_SIZE = BITMAP_SIZE + 5;
		private static int STRIPE_WIDTH = ICON_SIZE + 5;

		/// <summary>
		/// Static field initializers run before this body, so the drawing constants exist and
		/// InitStatic fills the lookup tables before any instance or static lookup such as Action
		/// runs.
		/// </summary>
		static GSysMenuItem()
			{
			InitStatic();
			}

		// ===================================================================
		//	Enums e informaci«n
		// ===================================================================
		private enum IdProp
			{
			/// <summary>
			/// Names are read with Enum.GetNames in InitStatic, so renaming or adding members
			/// changes the _Props lists.
			/// </summary>
			PIdText ,
			PIdShortcut ,
			PIdHelp ,
			PIdCheckBox ,
			PIdToolBarButton
			}
		
		private enum IdAttr
			{
			AIdDsgName ,
			AIdAction ,
			AIdVisiIfDisabled ,
			AIdImg ,
			AIdShortcut ,
			AIdVisible
			}

		private static GXmlEnumProps _Props;
		private static GEnumProp _MenuItemActions;
		private static GEnumProp _InputCategorys;
		private static GEnumProp _ShowInWhat;

		/// <summary>
		/// Each GEnumProp gets a prefix and the names of one enum; InCategoryName, InWhat and
		/// Action cast GetPropA's integer result straight back to that enum.
		/// </summary>
		private static void InitStatic()
			{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
			_Props.Attrs = Enum.GetNames(typeof(IdAttr));

			_InputCategorys = new GEnumProp();
			_InputCategorys.Prefix = "ICNId";
			_InputCategorys.Props = Enum.GetNames(typeof(InputCategoryNames));

			_ShowInWhat = new GEnumProp();
			_ShowInWhat.Prefix = "SIWId";
			_ShowInWhat.Props = Enum.GetNames(typeof(ShowInWhat));

			_MenuItemActions = new GEnumProp();
			_MenuItemActions.Prefix = "AcId";
			_MenuItemActions.Props = Enum.GetNames(typeof(ActionId));
			}

		// ===================================================================
		//	Inicializaci«n
		// ===================================================================
		protected GSysString _ActionName;
		/// <summary>
		/// Starts as AcIdInvalidAction; while it stays at or below zero, setting DsgName derives it
		/// from ActionName.
		/// </summary>
		protected ActionId _ActionId;
		/// <summary>
		/// When true, a disabled leaf stays visible; UpdState reads it.
		/// </summary>
		protected bool _VisiIfDisabled;
		protected Image _Image;
		/// <summary>
		/// Optional linked toolbar button: UpdState copies Enabled and Pushed into it, and it
		/// supplies the fallback image and the toggle-based CheckBox state.
		/// </summary>
		protected GSysToolBarButton _ToolBarButton;
		/// <summary>
		/// Item height saved by OnMeasureItem and used to centre the icon and checkmark vertically.
		/// </summary>
		protected int _height;
		/// <summary>
		/// Master visibility flag; UpdState ANDs it into Visible, so false hides the item whatever
		/// the target reports.
		/// </summary>
		protected bool _visible;

		private void InitInst(GSysCtrlData p)
			{
			// OwnerDraw makes Windows Forms call OnMeasureItem and OnDrawItem; the item starts
			// disabled until UpdState or SetEnabled runs.
			OwnerDraw			= true;
			Enabled				= false;
			_ActionName			= null;
			// Qualified with global:: because the ActionId property of this class hides the enum
			// type name.
			_ActionId			= global::GSys.ActionId.AcIdInvalidAction;
			_VisiIfDisabled		= true;
			CtrlData			= new GSysCtrlData(p);
			_ToolBarButton		= null;

			GXml				= null;
			_checkBox			= false;
			_visible			= true;
			}

		// ===================================================================
		// GSysMenuItem constructores
		//
		// ===================================================================
		public GSysMenuItem( string t , ActionId id ) : base( t )
			{
			// If initialization throws, the base menu item is disposed before rethrowing, so a
			// half-built item does not keep its menu resources.
			try
				{
				InitInst( null );
				// Set after InitInst so it replaces the invalid default.
				_ActionId = id;
				}
			catch
				{
				base.Dispose(true);
				throw;
				}
			}

		public GSysMenuItem( string t ) : base( t )
			{
			try
				{
				InitInst( null );
				}
			catch
				{
				base.Dispose(true);
				throw;
				}
			}

		public GSysMenuItem()
			{
			try
				{
				InitInst( null );
				}
			catch
				{
				base.Dispose(true);
				throw;
				}
			}

		// ===================================================================
		//	Borrado
		// ===================================================================
		private void Clear()
			{
			// Drops references and disposes CtrlData; Dispose is its only caller here.
			_ActionName			= null;
			if ( CtrlData != null )
				((IDisposable)CtrlData).Dispose();
			CtrlData			= null;	
			_Image				= null;
			_ToolBarButton		= null;
			GXml				= null;
			}

		/// <summary>
		/// In the disposing path base.Dispose runs in finally, even if Clear throws; the finalizer
		/// path touches no managed fields.
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			if ( disposing )
				{
				try
					{
					Clear();
					}
				finally
					{
					base.Dispose( true );
					}
				}
			else
				base.Dispose( false );
			}

		// ===================================================================
		// Redefiniciones de propiedades
		//
		// ===================================================================
		public virtual GSysString DsgName
			{
			get
				{
				return CtrlData.DsgName;
				}
			set
				{
				CtrlData.DsgName	= value;

				// Only an unset or invalid id (zero or negative) is derived; ActionName falls back
				// to the new DsgName when no explicit action name exists.
				if((int)_ActionId <= 0)
					_ActionId = Action(ActionName);
				}
			}

		public virtual string DsgNameS
			{
			get
				{
				return CtrlData.DsgNameS;
				}
			set
				{
				CtrlData.DsgNameS	= value;
				}
			}

		protected bool _checkBox;
		/// <summary>
		/// True when the flag is set or the linked button is a toggle; the setter changes only the
		/// flag, so it cannot clear the toggle-derived case.
		/// </summary>
		public virtual bool CheckBox
			{
			get
				{
				bool b1	 = _checkBox;
				bool b2	 =
					_ToolBarButton != null && _ToolBarButton.Style 
						== ToolBarButtonStyle.ToggleButton;
				return b1 || b2;
				} 
			set
				{
				_checkBox = value;
				}
			}


		// ===================================================================
		// Campos
		//
		// ===================================================================
		private GXmlElement _gxml;
		public GXmlElement GXml
			{
			get{return _gxml;}
			set{_gxml = value;}
			}

		private GSysCtrlData _ctrlData;
		public GSysCtrlData CtrlData
			{
			get{return _ctrlData;}
			set{_ctrlData = value;}
			}
		
		/// <summary>
		/// Exposes the id as an int, not as the enum.
		/// </summary>
		public virtual int ActionId
			{
				get 
				{
					return (int)_ActionId;
				}
			}

		public virtual bool VisiIfDisabled
			{
				get 
				{
					return _VisiIfDisabled;
				}
			}

		public virtual bool NoChilds
			{
				get 
				{
					return this.MenuItems.Count == 0;
				}
			}

		/// <summary>
		/// True only for a non-null, non-empty explicit action name.
		/// </summary>
		public virtual bool ActionNameOk
			{
				get 
				{
					return _ActionName != null && _ActionName.LenNot0();
				}
			}

		/// <summary>
		/// Compares the parent with the owning main menu; for an item in a context menu GetMainMenu
		/// returns null, so this is false.
		/// </summary>
		public virtual bool TopLevel
			{
				get 
				{
					return Parent == this.GetMainMenu();
				}
			}

		/// <summary>
		/// Falls back to the design name when no explicit action name is set.
		/// </summary>
		public GSysString ActionName
			{
				get
				{
					return ActionNameOk ? _ActionName : DsgName ;
				}
			}

		/// <summary>
		/// Empty for top-level items, hidden shortcuts or Shortcut.None (0); otherwise a leading
		/// space plus the key text, e.g. " Ctrl+S", which OnMeasureItem adds to the text width.
		/// </summary>
		public string ShortcutText
			{
				get
				{
					string s = string.Empty;
					if ( ! TopLevel && ShowShortcut && Shortcut != 0 )
						{
						s = " " + KEY_CONVERTER.ConvertToString
							( (Keys)Shortcut );
						}
					return s;
				}
			}

		/// <summary>
		/// An own image wins; otherwise the linked toolbar button's image is used, or null if
		/// neither exists.
		/// </summary>
		public Image Image
			{
				get
				{
				GSysToolBarButton b	= _ToolBarButton;
				return _Image != null ? _Image : ( b != null ? b.Image : null );
				}
			}

		// ===================================================================
		// Miscs
		//
		// ===================================================================
		public static InputCategoryNames InCategoryName( GSysString s )
			{
			// Dereferences s.Value, so s must not be null.
			return (InputCategoryNames)_InputCategorys.GetPropA( s.Value );
			}

		public static ShowInWhat InWhat( GSysString s )
			{
			return (ShowInWhat)_ShowInWhat.GetPropA( s.Value );
			}
	
		public static ActionId Action( GSysString s )
			{
			return (ActionId)_MenuItemActions.GetPropA( s.Value );
			}

		/// <summary>
		/// A missing or empty "Action" attribute yields def, and a lookup that produces 0 also
		/// yields def; otherwise the looked-up id is returned.
		/// </summary>
		public static ActionId GetActionFromXml( GXmlElement xml , ActionId def )
			{
			GSysString s;
			ActionId id;

			s
				=	xml.GetSAttr( "Action" );

			if ( s != null && s.Value.Length > 0 )
				id
					=	Action( s );
			else
				id = def;

			if ( (int)id == 0 )
				id = def;
			return id;
			}

		// ===================================================================
		//	Entorno
		//
		// ===================================================================
		public GSysToolBar FindToolBar()
			{
			// Prefers the main menu's toolbar and otherwise uses the context menu's.
			GSysMainMenu mainmenu = FindMainMenu();

			return mainmenu == null
					?   FindContextMenu().ToolBar
					:   mainmenu.ToolBar;
			}

		// ===================================================================
		//	Actualizaci«n de estados
		//
		// ===================================================================
		public void SetEnabled()
			{
			// Forces the item and its button on without asking the target; the next UpdState may
			// overwrite this.
			Enabled		= true ;
			Visible		= true ;
			GSysToolBarButton tb = _ToolBarButton;
			if(tb != null) tb.Enabled = true ;
			}

		/// <summary>
		/// A leaf asks the target's indexer about its own id. vS starts as AcCodeDsb, and the loop
		/// runs while vS is 0 or AcCodeDsbCheck. It stops at the first child whose recursive result
		/// is neither, so that child's code becomes the parent's; children that are not
		/// GSysMenuItem are skipped.
		/// </summary>
		public ActionCode IsEnabled( IMenuItemActionTarget tar )
			{
			ActionCode vS = ActionCode.AcCodeDsb ;
			int nIts = this.MenuItems.Count ;
			if(nIts == 0)
				{
				vS = tar[_ActionId] ;
				}
			else 
				{
				for( int i = 0 ; 
					 ((int)vS == 0 || vS == ActionCode.AcCodeDsbCheck)
					 && i < nIts ; 
					 ++i )
					{
					GSysMenuItem mi	= MenuItemAt(i);
					if(mi != null) vS = mi.IsEnabled(tar);
					}
				}
			return vS ;
			}

		public void UpdChildsState( IMenuItemActionTarget tar )
			{
			// Refreshes direct children only; UpdState does not recurse, and grandchildren are
			// refreshed when their own parent pops up.
			if ( 0 < (uint)this.MenuItems.Count )
				{
				for ( uint n = 0u ; n < (uint)this.MenuItems.Count; ++n )
					{
					GSysMenuItem it = MenuItemAt((int)n);
					if ( it != null )
						it.UpdState(tar);
					}
				}
			}

		public void UpdState( IMenuItemActionTarget tar )
			{
			// Enabled holds only for the two "Enb" codes; both "Check" codes set Checked below.
			ActionCode vS = IsEnabled(tar);
			this.Enabled	=	( vS == ActionCode.AcCodeEnb 
								  || vS == ActionCode.AcCodeEnbCheck );

			// Parents and top-level items are never given a check state.
			if ( ! IsParent && ! TopLevel )
				{
				this.Checked	=	( vS == ActionCode.AcCodeEnbCheck 
									  || vS == ActionCode.AcCodeDsbCheck );
				}
			
			// Example: a disabled leaf with _VisiIfDisabled false is hidden, while a parent with
			// children stays visible as long as _visible is true.
			this.Visible
				=	_visible && ( ! NoChilds || _VisiIfDisabled || Enabled );
			
			if ( _ToolBarButton != null )
				{
				_ToolBarButton.Enabled = Enabled;
				// Only toggle buttons mirror Checked as Pushed.
				if ( _ToolBarButton.Style == ToolBarButtonStyle.ToggleButton )
					_ToolBarButton.Pushed = Checked;
				}

			}

		/// <summary>
		/// Only leaves dispatch, with source ByOnClick and this item's id; nothing happens if no
		/// target is found, and the result is always false.
		/// </summary>
		public bool XOnClicked() 
			{
			if ( this.MenuItems.Count == 0 )
				{
				IMenuItemActionTarget target = FindTarget();
				if ( target != null )
					{
					GMenuItemActionInfo ea = new GMenuItemActionInfo();
					ea.ActionSource = MenuItemActionBy.ByOnClick ;
					ea.ActionId = _ActionId ;
					target.HandleMenuItemAction( this , ea );
					}
				}
			return false ;
			}

		private MenuItemAction _menuItemAction;

		public delegate void MenuItemAction(GMenuItemActionInfo ea) ;

		/// <summary>
		/// Explicit accessors store handlers in _menuItemAction with Delegate.Combine and
		/// Delegate.Remove.
		/// </summary>
		public event MenuItemAction OnMenuItemAction
			{ 
				add
				{
					_menuItemAction = (MenuItemAction)System.Delegate.Combine(_menuItemAction, value) ;
				}
				remove
				{
					_menuItemAction = (MenuItemAction)System.Delegate.Remove(_menuItemAction, value) ;
				}
			}

		protected void raise_OnMenuItemAction(GMenuItemActionInfo value)
			{
			// Copied to a local so the null check and the call use the same delegate.
			MenuItemAction tempMenuItemAction = _menuItemAction ;
			if (tempMenuItemAction != null) 
				tempMenuItemAction(value) ;
			}
	
		// ===================================================================
		// Lectura / escritura
		//
		// ===================================================================
		public virtual void StateFromXmlDoc( GXmlElement inxml )
			{
			ExecStateFromXmlDoc( inxml );
			}

		public virtual void StateToXmlDoc( GXmlElement inxml , NumberFormat fmt )
			{
			ExecStateToXmlDoc( inxml , fmt );
			}

		/// <summary>
		/// Writes only CtrlData's attributes into inxml.
		/// </summary>
		protected virtual void ExecStateToXmlDoc( GXmlElement inxml , 
			NumberFormat fmt )
			{
			CtrlData.FmtXmlAttrs( inxml );
			}

		// ===================================================================
		// Interfaz gr phica primaria redefinida...
		//
		// ===================================================================
		protected override void OnPopup( EventArgs ea )
			{
			// Children are refreshed whenever the submenu opens, so their enabled and checked
			// state reflects the current target.
			base.OnPopup( ea );
			UpdateTarget();
			}

		protected override void OnSelect( EventArgs ea )
			{
			base.OnSelect( ea );
			UpdateTarget();
			}

		protected override void OnClick( EventArgs ea )
			{
			// The action goes to the target before base.OnClick raises Click to other subscribers.
			XOnClicked() ;
			base.OnClick( ea );
			}

		// ===================================================================
		//	Utilidades internas
		//
		// ===================================================================
		protected GSysMainMenu FindMainMenu()
			{
			return this.GetMainMenu() as GSysMainMenu ;
			}

		protected GSysContextMenu FindContextMenu()
			{
			return this.GetContextMenu() as GSysContextMenu ;
			}

		protected uint FindChildIdx( GXmlElement xml )
			{
			GSysString	sgname ;
			// Looks up the child whose design name equals the element's "DsgName" attribute.
			sgname = xml.GetSAttr("DsgName");
			return FindChildIdx(sgname);
			}

		/// <summary>
		/// The index is 1-based, 0 when no child has the design name id.
		/// </summary>
		protected uint FindChildIdx( GSysString id )
			{
			uint n = 0;
			uint ct	= (uint)this.MenuItems.Count; ;
			bool ok			= ct != 0u;
			IIsNamed item;
			n = 0u;
			if ( ok )
				{
				do 
					{
					++n;
					item = NamedMenuItemAtn(n);
					ok	 = item != null && GSysString.AreEqual(item.DsgName,id) ;
					} 
				while ( ! ok && n < ct );
				return ok ? n : 0;
				}
			else
				return 0;
			}

		protected GSysMenuItem GetSysMenuItemAt( uint n )
			{
			// Takes the same 1-based index that FindChildIdx returns.
			return this.MenuItems[(int)n-1] as GSysMenuItem;
			}

		protected GSysMenuItem GetSysMenuItem( GSysString id )
			{
			uint	n = FindChildIdx(id);
			return GetSysMenuItemAt(n);
			}

		// ===================================================================
		//	Utilidades privadas
		//
		// ===================================================================
		private GSysMenuItem MenuItemAt( int i )
			{
			// Zero-based; yields null for children that are not GSysMenuItem.
			return this.MenuItems[i] as GSysMenuItem;
			}
		
		private IIsNamed NamedMenuItemAtn( uint n )
			{
			return this.MenuItems[(int)n-1] as IIsNamed;
			}

		private void UpdateTarget()
			{
			// With no valid target, the children keep their previous state.
			IMenuItemActionTarget target = FindTarget();
			if ( target != null )
				{
				UpdChildsState(target);
				}
			}

		private IMenuItemActionTarget FindTarget()
			{
			// In a main menu, CtrlDown makes the form (cast to GSysMainWindow) the target;
			// otherwise the menu's Target is used only when TargetIsValid. Context menus use the
			// same validity rule, and the result is null when no menu or valid target exists.
			GSysMainMenu mainmenu	= FindMainMenu();
			IMenuItemActionTarget target = null;

			if ( mainmenu != null )
				{
				if(mainmenu.CtrlDown)
					target = mainmenu.GetForm() as GSysMainWindow;

				else if(mainmenu.TargetIsValid)
					target = mainmenu.Target;
				}
			else
				{
				GSysContextMenu contextmenu = FindContextMenu();

				if(contextmenu != null &&contextmenu.TargetIsValid)
					target = contextmenu.Target;
				}

			return target;
			}

		// ===================================================================
		//	CÃlculos para dibujado
		//
		// ===================================================================
		protected override void OnMeasureItem
							   (MeasureItemEventArgs e )
			{
			base.OnMeasureItem( e );

			// A "-" text marks a separator, measured 8 pixels high and 4 wide.
			if ( string.Equals( Text , "-" ) )
				{
				e.ItemHeight = 8;
				e.ItemWidth  = 4;
				}
			else
				{
				Graphics g = e.Graphics;
				SizeF size = 
					g.MeasureString( Text + ShortcutText , 
					SystemInformation.MenuFont );
				int width  =(int) size.Width;
				e.ItemHeight = SystemInformation.MenuHeight + 4;
				
				// Top-level items get the plain text width. Submenu items get at least 140: a
				// width of 90 gives max(140,130)=140, and 120 gives 160.
				e.ItemWidth	=
					  TopLevel
					? width
					: Math.Max( 140 , width + 40 );
				}

			// Saved for DrawCheckmark and DrawIcon, which run later from OnDrawItem.
			_height = e.ItemHeight;
			}

		protected override void OnDrawItem( DrawItemEventArgs e )
			{
			try
				{
				Graphics g = e.Graphics;
				Rectangle b = e.Bounds;
				Image image = Image;
				Rectangle bigbounds = b;

				// The background is painted first; separators return right after their line, so
				// base.OnDrawItem is skipped for them.
				DrawBackground( g , b , e.State );
				if ( string.Equals( Text , "-" ) )
					{
					DrawSeparator( g , b );
					return;
					}
				// An image takes precedence over a checkmark, and top-level items get neither.
				if ( !TopLevel && image != null )
					DrawIcon( g , image , b , ( e.State & DrawItemState.Selected ) > 0 );
				else if (!TopLevel && ( Checked || CheckBox || RadioCheck ) )
					DrawCheckmark ( g, b, (e.State & DrawItemState.Selected) > 0 );

				DrawMenuText( g , b , e.State );
				}
			catch ( Exception )
				{
				// Puede ser perder el foco a medio excribir (en modo mod mo).    
				}
			// Any painting exception is swallowed so menu display continues.
			base.OnDrawItem ( e );
			}

		protected void DrawCheckmark( Graphics g , Rectangle bounds , 
						bool selected )
			{
			// Centres the square: with _height 22 and BITMAP_SIZE 16, the top is 3 pixels down;
			// with STRIPE_WIDTH 26, left is 5 pixels in.
			int h		= bounds.Top	+ ( _height - BITMAP_SIZE ) / 2 ;
			int left	= bounds.Left	
						+ ( STRIPE_WIDTH   - BITMAP_SIZE ) / 2 ;

			if(Enabled)
				{
				// A selected enabled item gets a dim-gray fill and a Bump border shifted one pixel
				// up-left; other states use a Bump or Flat border one pixel further in.
				if(selected)
					{
					g.FillRectangle( Brushes.DimGray , 
									 left + 1 , 
									 h ,
									 BITMAP_SIZE - 3 , 
									 BITMAP_SIZE - 3 );
					DrawGlyph( g , left + 2 , h + 1 , MenuGlyph.Checkmark );
					ControlPaint.DrawBorder3D( g , left , h - 1 , 
						BITMAP_SIZE - 1 , BITMAP_SIZE - 1 , 
						Border3DStyle.Bump );
					}
				else
					{
					DrawGlyph( g , left + 3 , h + 2 , MenuGlyph.Checkmark );
					ControlPaint.DrawBorder3D( g , left + 1 , h , 
						BITMAP_SIZE - 1 , BITMAP_SIZE - 1 , 
						Border3DStyle.Bump );
					}
				}
			else
				{
				DrawGlyph( g , left + 3 , h + 2 , MenuGlyph.Checkmark );
				ControlPaint.DrawBorder3D( g , left + 1 , h , 
					BITMAP_SIZE - 1, BITMAP_SIZE - 1 , 
					Border3DStyle.Flat );
				}
			}

		protected void DrawGlyph( Graphics g , int left , int top , 
								  MenuGlyph glyph )
			{ 
			// A checked item shows the checkmark glyph; an unchecked one shows an empty ivory box,
			// which is how an unchecked CheckBox item appears.
			if (Checked)
				{
				Rectangle r = 
					new Rectangle( left , top , BITMAP_SIZE - 3 , 
								   BITMAP_SIZE - 3 );
				ControlPaint.DrawMenuGlyph( g , r , glyph );
				}
			else
				{
				g.FillRectangle( Brushes.Ivory , left , top , 
								 BITMAP_SIZE - 3 ,
								 BITMAP_SIZE - 3 );
				}
			}

		protected void DrawIcon( Graphics g, Image icon , Rectangle bounds , 
				bool selected )
			{
			int h = bounds.Top + (_height - BITMAP_SIZE) / 2;
			int left = bounds.Left + ( STRIPE_WIDTH - BITMAP_SIZE)/2;
			// A checked icon sits in a filled, sunken frame, 3 pixels wider on each side when
			// selected and 2 otherwise.
			if (Checked)
				{
				int offset = selected ? 3 : 2 ;
				int top	 = h - offset;
				int frameleft = left - offset;
				g.FillRectangle( Brushes.WhiteSmoke , frameleft + 2 , top + 2 , 
								 BITMAP_SIZE + 2 , BITMAP_SIZE + 2 );
				ControlPaint.DrawBorder3D( g , frameleft + 1 , top + 1 , 
								 offset + BITMAP_SIZE + 2 , 
								 offset + BITMAP_SIZE + 2 ,
								 Border3DStyle.Sunken );
				}

			if (Enabled)
				{
				if(selected)
					{
					// Draws a black disabled-style copy as a shadow, then the icon one pixel
					// up-left of it, so the icon looks raised.
					Color c= Color.Black ;

					ControlPaint.DrawImageDisabled( g , icon , 
									  left + 1 , h , c );
					g.DrawImage( icon , left , h - 1 );
					}
				else
					g.DrawImage( icon , left + 1 , h );
				}
			else
				{
				// Disabled icons are drawn only in the greyed style.
				Color c = SystemColors.HighlightText ;
				ControlPaint.DrawImageDisabled( g , icon , 
								  left + 1 , h , c );
				}
			}

		protected void DrawSeparator( Graphics g , Rectangle bounds )
			{
			Pen pen;
			int y, x;
			int dy = bounds.Height / 2;
			y = bounds.Y + dy;
			pen = new Pen( SystemColors.ControlDark );
			x = bounds.X - 2;
			// Example: bounds X 0, width 140, ICON_SIZE 21: the line runs from x 28 to x 138 at
			// half the item height.
			g.DrawLine( pen , ICON_SIZE + bounds.X + 7 , y , bounds.Width + x , y );
			if(pen != null) ((IDisposable)pen).Dispose();
		}
		
		protected void DrawBackground( Graphics g , Rectangle bounds , 
			DrawItemState state )
			{
			// Covers four cases: idle items (stripe plus background, or the control colour for top
			// level), a selected top-level item (stripe fill with a border open at the bottom when
			// enabled), an enabled highlighted item (selection fill and border), and a disabled
			// highlighted item (idle look).
			bool selected = ( state & DrawItemState.Selected ) > 0;
			if ( ! selected && ( state & DrawItemState.HotLight ) <= 0 )
				{
				if ( ! TopLevel )
					{
					SolidBrush s0 = new SolidBrush(COLORS.Stripe);
					g.FillRectangle( s0 ,bounds);
					if(s0 != null) ((IDisposable)s0).Dispose();
					bounds.X		+= STRIPE_WIDTH;
					bounds.Width	-= STRIPE_WIDTH;
					SolidBrush s1 = new SolidBrush(COLORS.Background);
					g.FillRectangle( s1 , bounds );
					if(s1 != null) ((IDisposable)s1).Dispose();
					}
				else
					g.FillRectangle( SystemBrushes.Control , bounds );
				}
			else if ( TopLevel && selected )
				{
				bounds.Inflate( -1 , 0 );
				SolidBrush s2 = new SolidBrush(COLORS.Stripe);
				g.FillRectangle( s2 , bounds );
				if(s2 != null) ((IDisposable)s2).Dispose();
				
				if ( Enabled )
					ControlPaint.DrawBorder3D( g, bounds.Left, bounds.Top,
						bounds.Width, bounds.Height, Border3DStyle.Flat,
						Border3DSide.Left | Border3DSide.Top | 
						Border3DSide.Right );
				else
					ControlPaint.DrawBorder3D( g, bounds.Left, bounds.Top,
						bounds.Width, bounds.Height, Border3DStyle.Flat );
				}
			else if ( Enabled )
				{
				SolidBrush s3 = new SolidBrush(COLORS.Selection);
				g.FillRectangle( s3 , bounds );
				if(s3 != null) ((IDisposable)s3).Dispose();
				Pen p2 = new Pen( COLORS.Border );
				g.DrawRectangle( p2 , bounds.X , bounds.Y , bounds.Width - 1,
					bounds.Height - 1 );
				if(p2 != null) ((IDisposable)p2).Dispose();
				}
			else
				{
				SolidBrush s4 = new SolidBrush(COLORS.Stripe);
				g.FillRectangle( s4 , bounds );
				if(s4 != null) ((IDisposable)s4).Dispose();
				bounds.X		+= STRIPE_WIDTH;
				bounds.Width	-= STRIPE_WIDTH;
				SolidBrush s5 = new SolidBrush(COLORS.Background);
				g.FillRectangle( s5 , bounds );
				if(s5 != null) ((IDisposable)s5).Dispose();
				}
			}

		protected void DrawMenuText( Graphics g , Rectangle bounds , 
			DrawItemState state )
			{ 
			Brush textColor;
			string itemName;

			StringFormat format = new StringFormat();
			// Underlines the mnemonic unless the state asks to hide accelerators.
			format.HotkeyPrefix = 
						 ( state & DrawItemState.NoAccelerator ) <= 0
							? HotkeyPrefix.Show
							: HotkeyPrefix.Hide;

			Color fore	= Color.Black;
			Color back	= Color.White;
			bool optscolors	= SystemColors.Control.Equals(back);
			bool optstextm	= SystemColors.Control.Equals(fore);

			itemName		= Text;
			string itemname2 = itemName;

			// For top-level items the first '&' is removed only for measuring, so centring uses
			// the visible width; the original text is restored before drawing so the mnemonic is
			// still underlined.
			if ( TopLevel )
				{
				int mnemonicIndex =	itemName.IndexOf("&");
				if ( mnemonicIndex != -1 )
					itemName		= itemName.Remove(mnemonicIndex,1);
				}

			SizeF ts = g.MeasureString( itemName , 
						SystemInformation.MenuFont );
			int tw = (int)ts.Width ;

			int txtx , txty;
			if ( TopLevel )
				{
				// Example: width 60 and text width 40 place the text 10 pixels from the left.
				int tempTextX = bounds.Width - tw;
				int tempTextX2 = tempTextX / 2;
				txtx = bounds.Left + tempTextX2;
				}
			else
				{
				// Submenu text starts past the icon band: ICON_SIZE + 10 from the left edge.
				txtx	= ICON_SIZE + bounds.Left + 10 ;
				}

			txty	= bounds.Top  + ( !TopLevel ? 4 : 2 ) ;

			if ( optscolors 
				&& ( ((state & DrawItemState.HotLight) > 0) 
					|| (((state & DrawItemState.Selected) > 0) && !TopLevel) ) )
				{
				textColor = 
					new SolidBrush(Color.FromArgb
						(255, Color.White));
				}
			else if ( ! Enabled )
				textColor	= new SolidBrush(Color.FromArgb
								(120, SystemColors.MenuText));
			else if ( optstextm ) 
				textColor	= 
					new SolidBrush(Color.FromArgb
						(255, SystemColors.MenuText));
			else
				textColor	= new SolidBrush(Color.Black);

			if ( TopLevel )
				itemName = itemname2;

			g.DrawString( itemName , SystemInformation.MenuFont , textColor , 
				txtx , txty , format );
			if ( ! TopLevel )
				{
				// Right-to-left layout makes bounds.Width - 10 the right end of the shortcut text,
				// so shortcuts line up on the right.
				format.FormatFlags|=	StringFormatFlags.DirectionRightToLeft;
				g.DrawString( ShortcutText , SystemInformation.MenuFont , 
					textColor , (float) bounds.Width - 10 , 
					(float) txty , format);
				}

			// Only the brush is disposed here.
			if(textColor != null) ((IDisposable)textColor).Dispose() ;
			}

		// ===================================================================
		//	Colores usados
		// ===================================================================
		private class ColorGroup
			{
			/// <summary>
			/// Colours filled by Update and read through the read-only properties below.
			/// </summary>
			private Color back;
			private Color stripe;
			private Color select;
			private Color border;

			/// <summary>
			/// Blends each channel as front*alpha/255 + back*(255-alpha)/255, ignoring both inputs'
			/// own alpha. Example: front 255, back 0, alpha 220 gives 220. The mask keeps each
			/// result within 0..255, and the output is opaque.
			/// </summary>
			private static Color CalculateColor
								( Color front , Color back , int alpha )
				{
				Color fcolor	= Color.FromArgb(255,front);
				Color bcolor	= Color.FromArgb(255,back);

				float fr	= fcolor.R;
				float fg	= fcolor.G;
				float fb	= fcolor.B;

				float br	= bcolor.R;
				float bg	= bcolor.G;
				float bb	= bcolor.B;

				double ratio = ((float)( 255 - alpha )) / 255d;
				float palpha = alpha;

				byte b=	(byte)(0x00ff & 
								(uint)(bb*ratio+((double)palpha*fb)/255d));

				return Color.FromArgb(255,
						(int)(0x00ff & (uint)(((double)fr*palpha/255d)+(br*ratio))),
					    (int)(0x00ff & (uint)(((double)fg*palpha/255d)+(bg*ratio))),b) ;
				}

			// ----------------------------------
			//	Constructor
			//
			public ColorGroup() 
				{
				// Colours are ready as soon as the group exists.
				Update();
				}

			// ----------------------------------
			//	Propiedades
			//
			public virtual Color Background
				{
				get
					{
					return this.back;
					}
				}

			public virtual Color Stripe
				{
				get
					{
					return this.stripe;
					}
				}

			public virtual Color Selection
				{
				get
					{
					return this.select;
					}
				}

			public virtual Color Border
				{
				get
					{
					return this.border;
					}
				}

			public void Update()
				{
					// back must be computed first because stripe blends over it; the border is the
					// plain opaque highlight colour.
					this.back	= 
						CalculateColor( SystemColors.Window,
										SystemColors.Control, 220) ;
					this.select	= 
						CalculateColor( SystemColors.Highlight,
										SystemColors.Window, 70 );
					this.stripe = 
						CalculateColor ( SystemColors.Control     ,
										 this.back , 195 );
					this.border = Color.FromArgb
						(255,
						 SystemColors.Highlight );
				}
		}


	}
}
