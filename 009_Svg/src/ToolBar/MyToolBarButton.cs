/*
 * Owner-drawn toolbar button that acts as a push button, a toggle button or a separator line. The
 * mouse handlers move the private state field between Normal, MouseOver and Pushed, flip
 * toggleState, and then invalidate the control, so OnPaint redraws from state, style, toggleState
 * and Enabled. The pens, brushes and the bounds rectangle are built once, by CreatePensBrushes
 * from the constructor, so they match the size the control had at that moment. Clicks and
 * mnemonics go through PerformClick and OnClick, which can also hand DialogResult to the owning
 * form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Svg.ToolBar
{
	public class MyToolBarButton : Control, IButtonControl
	{
		#region Variables
		private Image image;
		private Image _image;
		
		/// <summary>
		/// Area that takes mouse presses and the region repainted after mouse, focus and click
		/// changes. CreatePensBrushes sets it to the control's full rectangle.
		/// </summary>
		Rectangle bounds;
		StringFormat sf;

		Rectangle[] rects0;
		/// <summary>
		/// Two thin shadow strips along the bottom and right inner edges; they are filled only when
		/// the button is disabled.
		/// </summary>
		Rectangle[] rects1;
		
		private LinearGradientBrush brush00;
		private LinearGradientBrush brush01;
		private LinearGradientBrush brush02;
		private LinearGradientBrush brush03;
		private SolidBrush        brush04;
		private LinearGradientBrush brush05;
		private SolidBrush        brush06;
		private LinearGradientBrush brush07;
		private SolidBrush        brush08;
		private LinearGradientBrush brush09;
		
		private Pen pen01;
		private Pen pen02;
		private Pen pen03;
		private Pen pen04;
		private Pen pen05;
		private Pen pen06;
		private Pen pen07;
		private Pen pen08;
		private Pen pen09;
		private Pen pen10;
		private Pen pen11;
		private Pen pen12;
		private Pen pen13;
		private Pen pen14;
		private Pen pen15;
		private Pen pen16;
		private Pen pen17;
		private Pen pen18;
		private Pen pen19;
		private Pen pen20;
		private Pen pen21;
		private Pen pen22;
		private Pen pen23;
		private Pen pen24;
		
		private SolidBrush _brush01;
		private SolidBrush _brush02;

		private Pen _pen01;
		private Pen _pen02;
		#endregion

		#region Constructor
		public MyToolBarButton()
		{
			// Double buffering, all painting in WM_PAINT and user paint together let OnPaint draw
			// the whole face without flicker.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// With double-click handling off, a quick second press is handled as a separate press,
			// so rapid presses each toggle or click.
			SetStyle(ControlStyles.StandardDoubleClick, false);
			// Selectable lets OnMouseDown give the button focus and makes CanSelect true for
			// PerformClick.
			SetStyle(ControlStyles.Selectable, true);
			// The size is fixed at 24 by 24 before the drawing resources are built, so bounds and
			// the shadow strips are computed for 24 by 24.
			Size = new Size(24, 24);
			
			if (Width != 0)
				CreatePensBrushes();
		}
		#endregion

		#region Properties
		public Image Image {
			get { return image; }
			// Setting an image triggers a repaint. With a null image, OnPaint centres the text
			// instead.
			set { image = value; Invalidate(); }
		}
		
		public Image _Image {
			get { return _image; }
			set { _image = value; Invalidate(); }
		}
		
		public override string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}
		
		/// <summary>
		/// Setting State stores the value without repainting. The mouse handlers write the field
		/// directly and invalidate the control themselves.
		/// </summary>
		public States State {
			get { return state; }
			set { state = value; }
		}
		private States state = States.Normal;
		
		public enum States {
			Normal = 0,
			MouseOver = 1,
			Pushed = 2
		}
		
		/// <summary>
		/// Choosing Seperator narrows the button to 8 by 24; other styles leave the size alone. The
		/// bounds rectangle keeps the width the button had when it was constructed.
		/// </summary>
		public ButtonStyles Style {
			get { return style; }
			set {
				style = value;
				if(value == ButtonStyles.Seperator)
					Size = new Size(8, 24);
			}
		}
		private ButtonStyles style = ButtonStyles.PushButton;
		
		public enum ButtonStyles {
			PushButton = 0,
			ToogleButton = 1,
			Seperator = 2
		}
		
		/// <summary>
		/// Refresh repaints at once, so the pressed or released look is already drawn when the
		/// setter returns.
		/// </summary>
		public bool ToggleState {
			get { return toggleState; }
			set { toggleState = value; Refresh(); }
		}
		private bool toggleState = false;
		
		#region IButtonControl Members
		public DialogResult DialogResult {
			get {
				return dialogResult;
			}
			set{
				dialogResult = value;
			}
		}
		private DialogResult dialogResult = DialogResult.None;
		
		public void NotifyDefault(bool value) {
			if(isDefault == value)
				return;
			
			isDefault = value;
		}
		private bool isDefault = true;
		
		public void PerformClick() {
			// A button that cannot be selected (disabled or hidden) ignores PerformClick, so its
			// mnemonic does nothing either. A toggle button flips as on a press, so its handler
			// sees the new state.
			if (CanSelect) {
				if (style == ButtonStyles.ToogleButton)
					ToggleState = !toggleState;
				OnClick(EventArgs.Empty);
			}
		}
		#endregion
		#endregion

		#region EventHandling
		protected override void OnMouseEnter(System.EventArgs e) {
			// Entering switches to the hover face even while a toggle is on, because OnPaint looks
			// at toggleState only in the Normal state.
			state = States.MouseOver;
			Invalidate();
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(System.EventArgs e) {
			state = States.Normal;
			Invalidate();
			base.OnMouseLeave (e);
		}

		/// <summary>
		/// Only left presses act. Inside bounds, a push button becomes Pushed and a toggle button
		/// flips at once, on the press rather than on release. Outside bounds, a push button
		/// returns to Normal. Focus is taken before the state changes.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
				return;
			if(bounds.Contains(e.X, e.Y)) {
				Focus();
				switch(style) {
					case ButtonStyles.PushButton:
						state = States.Pushed;
						break;
					case ButtonStyles.ToogleButton:
						toggleState = !toggleState;
						break;
				}
			}
			else {
				switch(style) {
					case ButtonStyles.PushButton:
						state = States.Normal;
						break;
					case ButtonStyles.ToogleButton:
						break;
				}
			}
			Invalidate(bounds);
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
			// A release ends a press: over the button it returns to the hover face, and outside it
			// goes back to Normal. A release while the state is already Normal only reaches the
			// base handler.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left && state != States.Normal) {
			    if (bounds.Contains(e.X, e.Y)) {
			    	state = States.MouseOver;
			    	Focus();
				}
				else {
					state = States.Normal;
				}
				Invalidate(bounds);
			}
			base.OnMouseUp (e);
		}

		protected override void OnEnter(EventArgs e) {
			// Focus entering or leaving the button repaints its face.
			Invalidate(bounds);
			base.OnEnter (e);
		}

		protected override void OnLeave(EventArgs e) {
			Invalidate(bounds);
			base.OnLeave (e);
		}
		
		protected override void OnClick(EventArgs e) {
			// A push button still showing Pushed goes back to Normal before the Click handlers
			// run.
			if (style == ButtonStyles.PushButton && state == States.Pushed) {
				state = States.Normal;
				Invalidate(bounds);
			}
			// A DialogResult other than None is copied to the containing form, and setting it
			// closes that form when the form is shown modally.
			if (dialogResult != DialogResult.None) {
				Form f = FindForm();
				f.DialogResult = DialogResult;
			}
			base.OnClick (e);
		}

		protected override void OnPaint(PaintEventArgs e) {
			#region Variables
			int width = Width;
			int height= Height;
			Point point;
			int imageX = 0;
			int imageY = 0;
			#endregion
			#region Text and image
			// With an image and no text, the image is centred: a 16 by 16 image on a 24 by 24
			// button gets imageX = 4 and imageY = 4. With text, the image sits at x = 7 and the
			// text starts 7 pixels after it, at x = 30. The text's y is (height − Font.Height) /
			// 2, which is 5 for a 13-pixel font.
			if (image != null) {
				// Setting the image
				if (Text.Length == 0) 
					imageX = (width - image.Width) / 2;
				else
					imageX = 7;
				
				imageY = (height - image.Height) / 2;
				point = new Point(7 + image.Width + 7, (height - Font.Height) / 2);
			}
			else {
				// Calculating the centered text-position
				int textWidth = e.Graphics.MeasureString(Text.Replace("&", ""), Font).ToSize().Width;				
				// The text is centred by its width, measured with every '&' removed. Text wider
				// than the button gets a negative x.
				point = new Point((width-textWidth)/2, (height-Font.Height)/2);
			}
			#endregion
			#region Setting the compositing quality
			e.Graphics.CompositingQuality = CompositingQuality.GammaCorrected;
			#endregion
			#region Seperator
			// A separator draws only one vertical line at x = 3 and returns, so its image, text
			// and enabled state never show.
			if (style == ButtonStyles.Seperator) {
				// Drawing a left buttonborder
				e.Graphics.DrawLine(_pen01, 3, 1, 3, height - 4);
				return;
			}
			#endregion
			#region Disabled
			// A disabled button ignores state and toggleState. It fills a face inset by 2 and
			// draws a border whose corners are cut by short diagonals. It then fills the shadow
			// strips and draws the image greyed through ControlPaint.DrawImageDisabled.
			if(!Enabled) {
				// Drawing the button background
				e.Graphics.FillRectangle(_brush02, 2, 2, width - 4, height - 4);
				// Drawing the button border
				e.Graphics.DrawLine(_pen01, 3, 1, width - 4, 1);
				e.Graphics.DrawLine(_pen01, 3, height - 2, width - 4, height - 2);
				e.Graphics.DrawLine(_pen01, 1, 3, 1, height - 4);
				e.Graphics.DrawLine(_pen01, width - 2, 3, width - 2, height - 4);
				e.Graphics.DrawLine(_pen02, 1, 2, 2, 1);
				e.Graphics.DrawLine(_pen02, 1, height - 3, 2, height - 2);
				e.Graphics.DrawLine(_pen02, width - 2, 2, width - 3, 1);
				e.Graphics.DrawLine(_pen02, width - 2, height - 3, width - 3, height - 2);
				// Drawing the button shadows around the edges
				e.Graphics.FillRectangles(_brush01, rects1);
				
				// Drawing a disabled image
				if(image != null)
					ControlPaint.DrawImageDisabled(e.Graphics, image, imageX, imageY, BackColor);
				// Drawing the text
				e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, point, sf);
			}
			#endregion
			#region Enabled
			else {
				// In Normal, a push button or an untoggled toggle gets nothing drawn beyond the
				// control's background. A toggled-on button gets a filled, bordered face inset by
				// 1.
				switch(state) {
					#region Normal
					case States.Normal:
						switch(style) {
							case ButtonStyles.ToogleButton:
								if(toggleState) {
									// Drawing a button background										
									e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(212, 213, 216)), 1, 1, width - 3, height - 3);
									// Drawing a buttonborder
									e.Graphics.DrawRectangle(new Pen(Color.FromArgb(10, 36, 106)), 1, 1, width - 3, height - 3);
								}
								break;
						}
						break;
					#endregion
					#region Over
					// Hover draws a face inset by 1 with a border and a 2-pixel strip from brush08
					// just above the bottom edge. Toggle buttons use this face too, whether they
					// are on or off.
					case States.MouseOver:
						// Drawing a button background
						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(182, 189, 210)), 1, 1, width - 3, height - 3);
						// Drawing a buttonborder
						e.Graphics.DrawRectangle(new Pen(Color.FromArgb(10, 36, 106)), 1, 1, width - 3, height - 3);
						// Drawing a buttonshadow
						e.Graphics.FillRectangle(brush08, 2, height - 4, width - 4, 2);
						break;
					#endregion
					#region Pressed
					// Pushed fills and borders the whole control rather than an inset face, so a
					// press covers one more pixel on each side than hover.
					case States.Pushed:
						// Drawing a button background
						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(133, 146, 181)), 0, 0, width, height);
						// Drawing a buttonborder
						e.Graphics.DrawRectangle(new Pen(Color.FromArgb(10, 36, 106)), 0, 0, width - 1, height - 1);
						break;
					#endregion
				}
				
				// Drawing the image
				if(image != null)
					e.Graphics.DrawImage(image, imageX, imageY);
				// Drawing the text
				e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, point, sf);
			}
			#endregion
		}

		protected override bool ProcessMnemonic(char charCode) {
			// Control.IsMnemonic matches the character after an '&' in the text. A match clicks
			// through PerformClick and returns true.
			if (Control.IsMnemonic(charCode, base.Text)) {
				PerformClick();
				return true;
			}
			return base.ProcessMnemonic (charCode);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Disposes the earlier set first, then builds the pens and brushes from ColorManager,
		/// several of them sized to rectangles derived from the current Width and Height. On a 24
		/// by 24 button, rects1 becomes (3, 20, 18, 1) and (20, 3, 1, 18).
		/// </summary>
		private void CreatePensBrushes() {
			DisposePensBrushes();
			
			int width = Width;
			int height= Height;
			
			// The area that takes mouse presses, and the shadow strips of a disabled button along
			// its bottom and right edges.
			bounds = new Rectangle(0, 0, width, height);
			rects1 = new Rectangle[] {
				new Rectangle(3, height - 4, width - 6, 1),
				new Rectangle(width - 4, 3, 1, height - 6) };
			
			#region Image and thumb
			brush00 = ColorManager.Brush00(new Rectangle(0, 0, width, height));
			brush02 = ColorManager.Brush02(new Rectangle(2, 3, width - 4, height - 7));
			brush03 = ColorManager.Brush03(new Rectangle(2, 3, width - 4, height - 7));
			brush04 = ColorManager.Brush04();
			
			pen06 = ColorManager.Pen06();
			pen07 = ColorManager.Pen07();
			pen08 = ColorManager.Pen08();
			pen09 = ColorManager.Pen09();
			pen10 = ColorManager.Pen10();
			pen11 = ColorManager.Pen11();
			pen12 = ColorManager.Pen12();
			pen13 = ColorManager.Pen13();
			pen14 = ColorManager.Pen14();
			pen15 = ColorManager.Pen15();
			pen16 = ColorManager.Pen16();
			#endregion
			#region seperator
			_brush01 = ColorManager._Brush01();
			_brush02 = ColorManager._Brush02();
			
			_pen01 = ColorManager._Pen01();
			_pen02 = ColorManager._Pen02();
			#endregion
			#region Disabled
			brush06 = ColorManager.Brush06();
			brush07 = ColorManager.Brush07(new Rectangle(3, 3, width - 6, height - 7));
			brush08 = ColorManager.Brush08();
			brush09 = ColorManager.Brush09(new Rectangle(3, 3, width - 5, height - 8));
			
			pen23 = ColorManager.Pen23();
			pen24 = ColorManager.Pen24();
			#endregion
			#region button
			brush01 = ColorManager.Brush01(new Rectangle(2, 2, width - 5, height - 7));
			brush05 = ColorManager.Brush05(new Rectangle(2, 2, width - 5, height - 7));

			pen01 = ColorManager.Pen01();
			pen02 = ColorManager.Pen02();
			pen03 = ColorManager.Pen03();
			pen04 = ColorManager.Pen04(new Rectangle(width - 3, 4, 1, height - 5));
			pen05 = ColorManager.Pen05(new Rectangle(width - 2, 4, 1, height - 5));
			
			pen17 = ColorManager.Pen17(new Rectangle(2, 3, width - 4, height - 7));
			pen18 = ColorManager.Pen18(new Rectangle(3, 3, width - 4, height - 7));
			pen19 = ColorManager.Pen19();
			pen20 = ColorManager.Pen20();
			
			pen21 = ColorManager.Pen21();
			pen22 = ColorManager.Pen22();
			#endregion
		}

		/// <summary>
		/// The null checks make the call do nothing before any resources exist. CreatePensBrushes
		/// calls it first, so rebuilding releases the listed pens and brushes before replacing
		/// them.
		/// </summary>
		private void DisposePensBrushes() {
			#region button
			if (brush01 != null) brush01.Dispose();
			if (brush02 != null) brush02.Dispose();
			if (brush03 != null) brush03.Dispose();
			if (brush04 != null) brush04.Dispose();
			if (brush05 != null) brush05.Dispose();
			if (brush06 != null) brush06.Dispose();
			if (brush07 != null) brush07.Dispose();
			if (brush08 != null) brush08.Dispose();
			if (brush09 != null) brush09.Dispose();
			
			if (pen01 != null) pen01.Dispose();
			if (pen02 != null) pen02.Dispose();
			if (pen03 != null) pen03.Dispose();
			if (pen04 != null) pen04.Dispose();
			if (pen05 != null) pen05.Dispose();
			if (pen06 != null) pen06.Dispose();
			if (pen07 != null) pen07.Dispose();
			if (pen08 != null) pen08.Dispose();
			if (pen09 != null) pen09.Dispose();
			if (pen10 != null) pen10.Dispose();
			if (pen11 != null) pen11.Dispose();
			if (pen12 != null) pen12.Dispose();
			if (pen13 != null) pen13.Dispose();
			if (pen14 != null) pen14.Dispose();
			if (pen15 != null) pen15.Dispose();
			if (pen16 != null) pen16.Dispose();
			if (pen17 != null) pen17.Dispose();
			if (pen18 != null) pen18.Dispose();
			if (pen19 != null) pen19.Dispose();
			if (pen20 != null) pen20.Dispose();
			if (pen21 != null) pen21.Dispose();
			if (pen22 != null) pen22.Dispose();
			if (pen23 != null) pen23.Dispose();
			if (pen24 != null) pen24.Dispose();
			#endregion
			#region seperator
			if (_brush01 != null) _brush01.Dispose();
			if (_brush02 != null) _brush02.Dispose();

			if (_pen01 != null) _pen01.Dispose();
			if (_pen02 != null) _pen02.Dispose();
			#endregion
		}
		#endregion
	}
}
