/*
 * A menu item tied to an action id that takes its enabled, checked and visible state from an
 * IMenuItemActionTarget, copies that state onto an optional toolbar button, and draws itself with
 * a shaded icon stripe. Callers run UpdState, or UpdChildsState on a parent, with a target.
 * IsEnabled asks the target for a leaf's own code, or for a submenu takes the first nonzero code
 * among its GSys children. OnMeasureItem records the item height in _height, which the checkmark
 * and icon drawing use to center glyphs, so measuring has to come before drawing. Colours and
 * sizes are static and are computed once when the type initializes.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GSys
{
	public partial class GSysToolStripMenuItem : ToolStripMenuItem, IIsNamed, IXmlFormatted
	{
		#region private data members
		protected GSysString _ActionName;
		protected ActionId _ActionId;
		protected bool _VisiIfDisabled;
		protected GSysCtrlData _CtrlData;
		protected Image _Image;
		protected GSysToolBarButton _ToolBarButton;
		protected GXmlElement _xml;
		protected int _height;
		protected bool _checkBox;
		protected bool _visible;
		// ReSharper disable once InconsistentNaming
		private class ColorGroup
		{
			private Color back;
			private Color stripe;
			private Color select;
			private Color border;

			/// <summary>
			/// Blends front over back into an opaque colour. Each channel is alpha/255 of front
			/// plus (255-alpha)/255 of back, then truncated and masked to a byte. Example: front
			/// 255, back 200, alpha 220 gives 220 + 200*35/255 ≈ 247.45, stored as 247. The input
			/// alpha channels are ignored because both colours are first made opaque.
			/// </summary>
			private static Color CalculateColor (Color front, Color back, int alpha)
			{
				Color frontColor = Color.FromArgb (255, front);
				Color backColor = Color.FromArgb (255, back);

				float frontRed = (float)frontColor.R;
				float frontGreen = (float)frontColor.G;
				float frontBlue = (float)frontColor.B;
				float backRed = (float)backColor.R;
				float backGreen = (float)backColor.G;
				float backBlue = (float)backColor.B;

                // ReSharper disable once InconsistentNaming
				double aDiv = (double)(255 - alpha) / 255;
				float aF = alpha;

				byte saR = (byte) ((uint) ((aF * frontRed / 255d) + (backRed * aDiv)) & 255);
				byte saG = (byte) ((uint) ((aF * frontGreen / 255d) + (backGreen * aDiv)) & 255);
				byte saB = (byte) ((uint) (backBlue * aDiv + aF * frontBlue / 255d) & 255);

				return Color.FromArgb (255, saR, saG, saB);
			}
			public ColorGroup ()
			{
				Update ();
			}

			public virtual Color Background {
				get {
					return back;
				}
			}

			public virtual Color Stripe {
				get {
					return stripe;
				}
			}

			public virtual Color Selection {
				get {
					return select;
				}
			}

			public virtual Color Border {
				get {
					return border;
				}
			}

			public void Update()
			{
                   // The background is Window tinted over Control, and the stripe is Control
                   // blended over that background, so back has to be computed first.
                   back = CalculateColor(SystemColors.Window, SystemColors.Control, 220);
				   select = CalculateColor(SystemColors.Highlight, SystemColors.Window, 70);
					stripe = CalculateColor(SystemColors.Control, back, 195);
					border = Color.FromArgb (255, SystemColors.Highlight);
			}
		}

        public GSysToolStripMenuItem(string t, ActionId id) : base(t)
        {
            // The flag stays false if InitInst throws, and the finally block then disposes the
            // partly built item. The action id is set after InitInst because InitInst resets it to
            // AcIdInvalidAction.
            var instanceCreated = false;
            try
            {
                InitInst(null);
                _ActionId = id;
                instanceCreated = true;
            }
            finally
            {
                if (!instanceCreated)
                {
                    Dispose(true);
                }
            }
        }

        public GSysToolStripMenuItem(string t) : base(t)
        {
            var instanceCreated = false;
            try
            {
                InitInst(null);
                instanceCreated = true;
            }
            finally
            {
                if (!instanceCreated)
                {
                    Dispose(true);
                }
            }
        }

        public GSysToolStripMenuItem()
        {
            var instanceCreated = false;
            try
            {
                InitInst(null);
                instanceCreated = true;
            }
            finally
            {
                if (!instanceCreated)
                {
                    Dispose(true);
                }
            }
        }

        // ReSharper disable once InconsistentNaming
        public GSysCtrlData CtrlData
        {
            get
            {
                return _CtrlData;
            }

            set
            {
                _CtrlData = value;
            }
        }

        public virtual GSysString DsgName
        {
            get
            {
                return _CtrlData.DsgName;
            }
            set
            {
                _CtrlData.DsgName = value;
                // When the id is not positive, an id is looked up by ActionName, which falls back
                // to the DsgName just assigned if no separate action name is set.
                if (_ActionId <= 0)
                {
                    _ActionId = Action(ActionName);
                }
            }
        }

        public virtual string DsgNameS
        {
            get { return _CtrlData.DsgNameS; }
            set
            {
                _CtrlData.DsgNameS = value;
            }
        }
        public virtual ActionId ActionId { get { return _ActionId; } }
        public virtual bool VisiIfDisabled { get { return _VisiIfDisabled; } }
        // ReSharper disable once InconsistentNaming
        public GXmlElement GXml
        {
            get { return _xml; }
            set { _xml = value; }
        }
        public virtual bool NoChilds { get { return true; } }

		// ReSharper disable once InconsistentNaming
		public virtual bool ActionNameOk
		{
			get
			{
				// True only for a non-null name with nonzero length; otherwise ActionName returns
				// DsgName.
				return ((_ActionName != null) && _ActionName.LenNot0 ());
			}
		}
		public GSysString ActionName
		{
			get
			{
				return ActionNameOk ? _ActionName : DsgName;
			}
		}
		public string ShortcutText
		{
			get
			{
				return string.Empty;
			}
		}

		public virtual bool TopLevel { get { return false; } }

		public override Image Image
		{
			get
			{
				// An image set on the item wins; otherwise the linked toolbar button's image is
				// used, or null when there is no button.
				return _Image ?? (_ToolBarButton?.Image);
			}
		}

		// ReSharper disable once InconsistentNaming
        public virtual bool CheckBox {
            get {
                // Treated as checkable when set explicitly or when the linked toolbar button is a
                // toggle button.
                return (_checkBox || (_ToolBarButton != null) && (_ToolBarButton.Style == ToolBarButtonStyle.ToggleButton));
            }

            set {
                _checkBox = value;
            }
        }
        #endregion
        #region static data members
        private static TypeConverter KEY_CONVERTER = TypeDescriptor.GetConverter (typeof (Keys));
		private static Control DUMMY = new Control ();
		private static ColorGroup COLORS = new ColorGroup ();
		private static int HEIGHT = SystemInformation.MenuHeight - 1;
		/// <summary>
		/// Static initializers run in textual order, so ICON_SIZE and STRIPE_WIDTH see BITMAP_SIZE.
		/// Example: a 16-pixel small icon gives ICON_SIZE 21 and STRIPE_WIDTH 26, the width of the
		/// shaded column to the left of the text.
		/// </summary>
		private static int BITMAP_SIZE = SystemInformation.SmallIconSize.Width;
		private static int ICON_SIZE = BITMAP_SIZE + 5;
		private static int STRIPE_WIDTH = ICON_SIZE + 5;

		static GSysToolStripMenuItem ()
		{
			InitStatic ();
		}
		#endregion
		#region static ActionName mgmt
		// ReSharper disable once InconsistentNaming
		private static GXmlEnumProps _Props = null;
		// ReSharper disable once InconsistentNaming
		private static GEnumProp _ToolStripMenuItemActions = null;
		// ReSharper disable once InconsistentNaming
		private static GEnumProp _InputCategorys = null;
		// ReSharper disable once InconsistentNaming
		private static GEnumProp _ShowInWhat = null;

		public static InputCategoryNames InCategoryName (GSysString s)
		{
			// Casts the number GetPropA returns for the string's Value to the enum. The shared
			// property table has to be assigned before any of these lookups is called.
			return ((InputCategoryNames)(_InputCategorys.GetPropA (s.Value)));
		}

		public static ShowInWhat InWhat (GSysString s)
		{
			return ((ShowInWhat)(_ShowInWhat.GetPropA (s.Value)));
		}

		public static ActionId Action (GSysString s)
		{
			return ((ActionId)(_ToolStripMenuItemActions.GetPropA (s.Value)));
		}

		public static ActionId GetActionFromXml (GXmlElement xml, ActionId def)
		{
			ActionId r;
			// A missing or empty Action attribute, or a name that the lookup maps to 0, yields
			// def.
			GSysString s = xml.GetSAttr ("Action");
			if ((s != null) && (s.Value.Length > 0))
			{
				r = Action (s);
				if (r == 0)
					r = def;
			}
			else
				r = def;
			return (r);
		}
		#endregion
		#region functions
		public GSysToolBar FindToolBar ()
		{
			// Looks for the toolbar through the owning menu strip first, then the context menu
			// strip, and returns null when neither is found.
			GSysMenuStrip gsmst = FindMenuStrip ();
			if (!Equals (gsmst, null))
				return gsmst.ToolBar;
			GSysContextMenuStrip gscms = FindContextMenuStrip ();
			return Equals (gscms, null) ? null : gscms.ToolBar;
		}

		public void SetEnabled ()
		{
			// Forces the item, and its toolbar button if there is one, to enabled and visible
			// without consulting any target.
			Enabled = true;
			Visible = true;
			if (_ToolBarButton != null)
				_ToolBarButton.Enabled = true;
		}

		public ActionCode IsEnabled (IMenuItemActionTarget tar)
		{
			ActionCode ena = ActionCode.AcCodeDsb;

            // A leaf asks the target directly, indexed by its action id. A submenu walks its
            // children in order and stops at the first whose own code is nonzero, returning that
            // code. If every code is zero, it returns the last evaluated child's code.
            var c = DropDownItems.Count;
			if (c == 0)
				ena = tar[_ActionId];
			else
			{
                for (var i = 0; i < c; i++)
                {
                    var mi = ToolStripMenuItemAt(i);
					if (!Equals (mi, null))
						ena = mi.IsEnabled (tar);
					if (ena != 0)
						break;
				}
			}
			return (ena);
		}

        public void UpdChildsState(IMenuItemActionTarget tar)
        {
            // Each direct GSys child runs UpdState, which reaches nested submenus through
            // IsEnabled. Entries of other types are skipped.
            uint i = 0;
            while (i < (uint) DropDownItems.Count)
            {
                var mi = ToolStripMenuItemAt((int) i);
                if (!Equals(mi, null))
                    mi.UpdState(tar);
                i++;
            }
        }

		public void UpdState (IMenuItemActionTarget tar)
		{
			# region functions
			bool ena = false;
			// Only the two enabled codes enable the item; every other code disables it.
			ActionCode ac = IsEnabled (tar);

			switch (ac)
			{
				case ActionCode.AcCodeEnb:
				case ActionCode.AcCodeEnbCheck:
					ena = true;
					break;
			}

			Enabled = ena;

			// Top-level items never change Checked. Below that level, either check code checks the
			// item whether it is enabled or disabled.
			if (TopLevel == false)
			{
				switch (ac)
				{
					case ActionCode.AcCodeEnbCheck:
					case ActionCode.AcCodeDsbCheck:
						Checked = true;
						break;
					default:
						Checked = false;
						break;
				}
			}

			// The item is hidden when the _visible flag is off. Otherwise it is shown if it may
			// have children (NoChilds false), is set to stay visible while disabled, or is
			// enabled. NoChilds is always true here, so only the last two conditions apply unless
			// a subclass overrides it.
			if (_visible && (NoChilds == false || _VisiIfDisabled || ena))
				Visible = true;
			else
				Visible = false;

			if (_ToolBarButton != null)
			{
				// Copies the final state onto the linked toolbar button, and pushes a toggle
				// button to match Checked.
				_ToolBarButton.Enabled = Enabled;

				if (_ToolBarButton.Style == ToolBarButtonStyle.ToggleButton)
					_ToolBarButton.Pushed = Checked;
			}
			#endregion
		}

		public bool XOnClicked ()
		{
			#region functions
			if ((DropDownItems.Count == 0) && (FindTarget () != null))
			{
				var ma = new GMenuItemActionInfo {ActionSource = MenuItemActionBy.ByOnClick, ActionId = _ActionId};
		    }

			return (false);
			#endregion
		}

		public virtual void StateFromXmlDoc (GXmlElement inxml)
		{
			ExecStateFromXmlDoc (inxml);
		}

		public virtual void StateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
		{
			ExecStateToXmlDoc (inxml, fmt);
		}

		protected virtual void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
		{
			// Writes the control data attributes first. It then passes each attribute index from 1
			// to Attrs, and each child element from 1 to Childs, to the shared property table.
			_CtrlData.FmtXmlAttrs (inxml);

			uint attrs = (inxml == null) ? 0 : (uint) inxml.Attrs;
			for (uint i = 1; i <= attrs; i++)
				_Props.GetXmlAttr (i, inxml);

			uint childs = (inxml == null) ? 0 : (uint) inxml.Childs;
			for (uint i = 1; i <= childs; i++)
			{
				GXmlElement gxml = null;
				// A child index without an XmlElement gives a null wrapper, which is still passed
				// on.
				XmlElement xml = inxml.NthXmlEle (i);
				if (xml != null)
					gxml = new GXmlElement (xml);
				_Props.GetXmlProp (gxml);
			}
		}

		protected override void OnClick (EventArgs ea)
		{
			#region functions
			XOnClicked ();
			base.OnClick (ea);
			#endregion
		}

		protected GSysMenuStrip FindMenuStrip ()
		{
            return null;
        }

		protected GSysContextMenuStrip FindContextMenuStrip ()
		{
            return null;
		}

		protected uint FindChildIdx (GXmlElement xml)
		{
			GSysString id = xml.GetSAttr ("DsgName");
			return FindChildIdx (id);
		}

		protected uint FindChildIdx (GSysString id)
		{
			#region functions
			// Returns a 1-based position, with 0 meaning no children or no match; only children
			// implementing IIsNamed can match. Example: with three items where the second has the
			// same DsgName, the loop tests 1, then 2, and returns 2.
			uint r;
		    var max = (uint) DropDownItems.Count;
			bool found = false;
		    uint i = 0;
			if (max != 0)
			{
			    while (true)
				{
					i++;
                    var mi = GSysToolStripItemAtn(i);
                    found = (mi != null) && GSysString.AreEqual(mi.DsgName, id);
					if (found == false)
					{
						if (i < max)
							continue;
						else
							break;
					}
					else
						break;
				}

				r = found ? i : 0;
			}
			else
				r = 0;

			return (r);
			#endregion
		}

		protected GSysToolStripMenuItem GetSysToolStripMenuItemAt (uint n)
		{
			// n is 1-based, as FindChildIdx returns it, and must be at least 1. The result is null
			// when that entry is not a GSysToolStripMenuItem.
			var itm = DropDownItems[(int) n - 1] as GSysToolStripMenuItem;
			return (itm);
		}

		protected GSysToolStripMenuItem GetSysToolStripMenuItem (GSysString id)
		{
			#region functions
			uint i = FindChildIdx (id);
			if (i == 0)
				return null;
			return (GetSysToolStripMenuItemAt (i));
			#endregion
		}
		#endregion
		#region initialization
		private void InitInst (GSysCtrlData p)
		{
			#region functions
			// A new item starts disabled, with no action, with visible-if-disabled on and with the
			// _visible flag on, until UpdState applies a target's codes.
			Enabled = false;
			_ActionName = null;
			_ActionId = ActionId.AcIdInvalidAction;
			_VisiIfDisabled = true;
			_CtrlData = new GSysCtrlData (p);
			_ToolBarButton = null;
			_xml = null;
			_checkBox = false;
			_visible = true;
			#endregion
		}

        private GSysToolStripMenuItem ToolStripMenuItemAt(int i)
        {
            return DropDownItems[i] as GSysToolStripMenuItem;
        }

		private IIsNamed GSysToolStripItemAtn (uint n)
		{
			#region functions
			// Uses the same 1-based indexing as GetSysToolStripMenuItemAt, and gives null for
			// entries that do not implement IIsNamed.
			var o = DropDownItems[(int) n - 1] as IIsNamed;
			var r = o;
			return (r);
			#endregion
		}

		private void UpdateTarget ()
		{
			#region functions
			// Children are refreshed only when a target can be resolved; otherwise their current
			// states are left unchanged.
			IMenuItemActionTarget tar = FindTarget ();
			if (tar != null)
				UpdChildsState (tar);
			#endregion
		}

		private IMenuItemActionTarget FindTarget ()
		{
			#region functions
			// The menu strip takes priority: while its Ctrl flag is down there is no target, and
			// an invalid target also yields null. The context menu strip is checked only when no
			// menu strip is found.
			IMenuItemActionTarget r = null;

			GSysMenuStrip mst = FindMenuStrip ();
		    if (mst != null)
		    {
		        if (mst.CtrlDown)
		            r = null;
		        else if (mst.TargetIsValid)
		            r = mst.Target;
		    }
		    else
		    {
		        GSysContextMenuStrip cst = FindContextMenuStrip ();
		        if (cst != null && cst.TargetIsValid)
		            r = cst.Target;
		    }

		    return r;
			#endregion
		}
		#endregion
		#region virtual ovveride

        /// <summary>
        /// Calculate menu item size.
        /// </summary>
        /// <param name="e">Provides data for the measure item event of an owner-drawn menu item</param>
        protected void OnMeasureItem(MeasureItemEventArgs e)
        {
            // A "-" caption marks a separator, which is measured as a fixed 8-pixel-high strip.
            if (String.Equals(this.Text, "-"))
            {
                e.ItemHeight = 8;
                e.ItemWidth = 4;
            }
            else
            {
                Graphics g = e.Graphics;

                string t = Text + ShortcutText;
                SizeF sf = g.MeasureString(t, SystemInformation.MenuFont);
                int wW = (int)(double)sf.Width;
                e.ItemHeight = SystemInformation.MenuHeight + 4;
                // Top-level items are exactly as wide as their text. Drop-down items add 40 pixels
                // and are at least 140 wide. Example: text 60 wide gives 140, and text 120 wide
                // gives 160.
                int w = TopLevel ? wW : Math.Max(140, wW + 40);
                e.ItemWidth = w;
            }

            // Stored so DrawCheckmark and DrawIcon can center their glyphs vertically within the
            // measured height.
            _height = e.ItemHeight;
        }


        protected virtual void OnDrawItem(DrawItemEventArgs e)
        {
            try
            {
                var g = e.Graphics;
                var bounds = e.Bounds;
                var iBounds = e.Bounds;
                var icon = Image;
                // The background is always painted first, so the separator, icon or checkmark, and
                // text are drawn over it.
                DrawBackground(g, bounds, e.State);
                if (String.Equals(Text, "-"))
                {
                    DrawSeparator(g, bounds);
                    return;
                }

                if (TopLevel == false)
                {
                    // An icon takes precedence. The checkmark box is drawn only for items without
                    // an image that are checked or checkable.
                    if (icon != null)
                    {
                        bool se = (((int)e.State & (int)DrawItemState.Selected) > 0);
                        DrawIcon(g, icon, iBounds, se);
                    }
                    else
                    {
                        if (Checked || CheckBox)
                        {
                            bool se = (((int)e.State & (int)DrawItemState.Selected) > 0);
                            DrawCheckmark(g, iBounds, se);
                        }
                    }
                }

                DrawMenuText(g, bounds, e.State);
            }
            catch (Exception)
            {
            }
        }

        protected void DrawCheckmark (Graphics g, Rectangle bounds, bool selected)
		{
			#region functions
            // Centers the glyph within the measured height and within the stripe. Example: _height
            // 23, BITMAP_SIZE 16 and STRIPE_WIDTH 26 give offsets of 3 down and 5 right.
            int top = bounds.Top + (_height - BITMAP_SIZE) / 2;
			int left = bounds.Left + (STRIPE_WIDTH - BITMAP_SIZE) / 2;	

			if (Enabled)
			{
				// When the item is selected, the glyph and border move one pixel up and left, over
				// a dim-gray fill.
				if (selected)
				{
					g.FillRectangle (Brushes.DimGray, left + 1, top, BITMAP_SIZE - 3, BITMAP_SIZE - 3);
					DrawGlyph (g, left + 2, top + 1, MenuGlyph.Checkmark);
					ControlPaint.DrawBorder3D (g, left, top - 1, (BITMAP_SIZE - 1), (BITMAP_SIZE - 1), Border3DStyle.Bump);
				}
				else
				{
					DrawGlyph (g, left + 3, top + 2, MenuGlyph.Checkmark);
					ControlPaint.DrawBorder3D (g, left + 1, top, (BITMAP_SIZE - 1), (BITMAP_SIZE - 1), Border3DStyle.Bump);
				}
			}
			else
			{
				DrawGlyph (g, left + 3, top + 2, MenuGlyph.Checkmark);
				ControlPaint.DrawBorder3D (g, left + 1, top, (BITMAP_SIZE - 1), (BITMAP_SIZE - 1), Border3DStyle.Flat);
			}
			#endregion
		}

		protected void DrawGlyph (Graphics g, int left, int top, MenuGlyph glyph)
		{
			#region functions
			// The glyph is drawn only for a checked item. An unchecked checkable item shows an
			// empty ivory square of the same size.
			if (Checked)
			{
				Rectangle rct;
				rct = new Rectangle (left, top, BITMAP_SIZE - 3, BITMAP_SIZE - 3);
				ControlPaint.DrawMenuGlyph (g, rct, glyph);
			}
			else
				g.FillRectangle (Brushes.Ivory, left, top, BITMAP_SIZE - 3, BITMAP_SIZE - 3);
			#endregion
		}

		protected void DrawIcon (Graphics g, Image icon, Rectangle bounds, bool selected)
		{
			#region functions
            int top = bounds.Top + (_height - BITMAP_SIZE) / 2;
			int left = bounds.Left + (STRIPE_WIDTH - BITMAP_SIZE) / 2;	

			// A checked icon gets a light sunken frame behind it, which extends one pixel further
			// up and left when the item is selected.
			if (Checked)
			{
				int margin = selected ? 3 : 2;
				int l = left - margin;
				int t = top - margin;
				
				g.FillRectangle (Brushes.WhiteSmoke, l + 2, t + 2, BITMAP_SIZE + 2, BITMAP_SIZE + 2);
				ControlPaint.DrawBorder3D (g, l + 1, t + 1, margin + 1 + BITMAP_SIZE + 1, margin + 1 + BITMAP_SIZE + 1, Border3DStyle.Sunken);
			}
			if (Enabled)
			{
				// A selected item draws a disabled-style copy at the normal spot with black as the
				// background colour, then draws the icon one pixel left and up over it.
				if (selected)
				{
					Color c = Color.Black;
					ControlPaint.DrawImageDisabled (g, icon, left + 1, top, c);
					g.DrawImage (icon, left, top - 1);
				}
				else
				{
					g.DrawImage (icon, left + 1, top);
				}
			}
			else
			{
				Color c = SystemColors.HighlightText;
				ControlPaint.DrawImageDisabled (g, icon, left + 1, top, c);
			}
			#endregion
		}

		protected void DrawSeparator (Graphics g, Rectangle bounds)
		{
			#region functions
			int ln;
			// The line runs at half the item height, from just right of the icon column to two
			// pixels short of the right edge.
			int height = bounds.Height / 2;
			ln = bounds.Y + height;

			using (Pen pen = new Pen(SystemColors.ControlDark))
			{
				int ll = (bounds.X - 2);
				g.DrawLine (pen, ICON_SIZE + bounds.X + 7, ln, bounds.Width + ll, ln);
	        }
			#endregion
		}

		protected void DrawBackground (Graphics g, Rectangle bounds, DrawItemState state)
		{
			#region functions
            // Idle items get the stripe plus the background, or plain Control for top level. A
            // selected top-level item gets a stripe-coloured fill, with a border open at the
            // bottom when enabled. Other selected or hot items that are enabled get the selection
            // colour with a one-pixel border. The remaining selected or hot items, which are
            // disabled, are painted like idle drop-down items.
            bool selected = (((int)state & (int)DrawItemState.Selected) > 0);
			if ((selected == false) && (((int)state & (int) DrawItemState.HotLight) <= 0))
			{
				if (TopLevel)
					g.FillRectangle (SystemBrushes.Control, bounds);
				else
				{
				    using (SolidBrush stripeBrush = new SolidBrush(COLORS.Stripe))
                        g.FillRectangle(stripeBrush, bounds);
                    // bounds is a local copy of the struct, so narrowing it to the area right of
                    // the stripe affects only this fill.
                    bounds.X = bounds.X + STRIPE_WIDTH;
					bounds.Width -= STRIPE_WIDTH;
                    using (SolidBrush backBrush = new SolidBrush(COLORS.Background))
					    g.FillRectangle (backBrush, bounds);
                    
				}
			}
			else if (TopLevel && selected)
			{
				bounds.Inflate (-1, 0);

			    using (SolidBrush stripeBrush = new SolidBrush(COLORS.Stripe))
			    {
			        g.FillRectangle(stripeBrush, bounds);
			        if (Enabled)
			        {
			            ControlPaint.DrawBorder3D(g, bounds.Left, bounds.Top, bounds.Width, bounds.Height,
			                                      Border3DStyle.Flat,
			                                      Border3DSide.Left | Border3DSide.Top | Border3DSide.Right);
			        }
			        else
			        {
			            ControlPaint.DrawBorder3D(g, bounds.Left, bounds.Top, bounds.Width, bounds.Height,
			                                      Border3DStyle.Flat);
			        }
			    }
			}
            else if (Enabled)
			{
				using (SolidBrush selectBrush = new SolidBrush(COLORS.Selection))
					g.FillRectangle (selectBrush, bounds);
                using (Pen borderPen = new Pen(COLORS.Border))
				    g.DrawRectangle(borderPen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
			else
			{
				using (SolidBrush stripeBrush = new SolidBrush(COLORS.Stripe))
					g.FillRectangle (stripeBrush, bounds);
				bounds.X = bounds.X + STRIPE_WIDTH;
				bounds.Width = bounds.Width - STRIPE_WIDTH;
				using (SolidBrush backBrush = new SolidBrush(COLORS.Background))
					g.FillRectangle (backBrush, bounds);
			}
			#endregion
		}

		protected void DrawMenuText (Graphics g, Rectangle bounds, DrawItemState state)
		{
			#region Functions
            var font = System.Windows.Forms.SystemInformation.MenuFont;
            bool isHighlighted = (((int)state & (int)DrawItemState.Selected) > 0);
			bool tl = TopLevel;

			StringFormat sf = new StringFormat ();
			sf.HotkeyPrefix = (((int)state & (int)DrawItemState.NoAccelerator) > 0) ? HotkeyPrefix.Hide : HotkeyPrefix.Show;
			Brush b;

			var clrBlack = Color.Black;
            var ctrlColor = SystemColors.Control;
			// Both checks compare the Control system colour, once against black and once against
			// white, to choose the text brush below.
			bool isBlackFromNet = ctrlColor.Equals(clrBlack);

			var clrWhite = Color.White;
            var ctrlColor2 = SystemColors.Control;
			bool isWhiteFromNet = ctrlColor2.Equals(clrWhite);

			string text = Text;
			string realText = text;
			if (tl)
			{
				// A top-level caption is measured without its first '&' so that centering matches
				// the rendered text. The original string is restored before drawing so the prefix
				// still marks the hotkey.
				int i = text.IndexOf ("&");
				if (i != (-1))
					text = text.Remove (i, 1);
			}
			SizeF sf1 = g.MeasureString (text, font);
			int w = (int) (double) sf1.Width;

		    int left;
			if (tl)
		    {
		        int offset = ((bounds.Width - w) / 2);
		        left = bounds.Left + offset;
		    }
		    else
				left = ICON_SIZE + bounds.Left + 10;

		    int align;
			if (tl == false)
				align = 4;
			else
				align = 2;
            int top = bounds.Top + align;
			// Text is white when the Control colour is white and the item is hot, or is selected
			// below top level. Otherwise disabled text is MenuText at alpha 120, and the remaining
			// cases use opaque MenuText or black.
			if (isWhiteFromNet && (((int)state & (int) DrawItemState.HotLight) > 0 || (isHighlighted && (tl == false))))
			{
			    var clr = Color.White;
			    b = new SolidBrush (Color.FromArgb (255, clr));
			}
			else if (Enabled == false)
			{
				var msclr = SystemColors.MenuText;
			    b = new SolidBrush (Color.FromArgb (120, msclr));
			}
			else if (isBlackFromNet)
			{
				var msclr = SystemColors.MenuText;
				b = new SolidBrush (Color.FromArgb (255, msclr));
			}
			else
				b = new SolidBrush (Color.Black);

			if (tl)
				text = realText;
			g.DrawString (text, font, b, left, top, sf);

			if (tl == false)
			{
				// The shortcut is drawn right-to-left from ten pixels short of the item width, so
				// it lines up against that point.
				sf.FormatFlags = sf.FormatFlags | StringFormatFlags.DirectionRightToLeft;
				g.DrawString (ShortcutText, font, b, bounds.Width - 10, bounds.Top + align, sf);
			}

			if (b != null)
			    b.Dispose();
			#endregion
		}
		#endregion

		#region static functions
		protected static void InitStatic ()
		{
		}
		#endregion
	}
}
