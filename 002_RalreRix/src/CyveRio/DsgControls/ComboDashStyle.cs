/*
 * Shows line dash styles as an owner-drawn drop-down list, where each row draws a 2-pixel sample
 * line followed by the style's name. DashStyleFilter decides what goes into the list: the five
 * System names, or the CustomDashStyles array when set to Custom. Picking a row stores its name in
 * dashStyleName, and DashStyle and DashPattern turn that name into a value through DashStyleHelper
 * each time they are read.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace CyveRio.DsgControls
{
	public class ComboDashStyle : ComboBoxWithoutMouseWheel
	{
		private DashStyleFilter dashStyleFilter;
		private string[] customDashStyles;
		/// <summary>
		/// Starts as "Solid" and stays so until a row is picked or DashStyleName is set.
		/// </summary>
		private string dashStyleName = DashStyle.Solid.ToString();

		public ComboDashStyle()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			Width = 160;
			MinimumSize = new Size(120, 0);
			// These names are only listed once DashStyleFilter is Custom.
			customDashStyles = new string[3] {DashStyle.Dash.ToString(),
				DashStyle.DashDot.ToString(),
				DashStyle.DashDotDot.ToString()};
			// Goes through the setter, so the list is filled with the five System names at
			// construction.
			DashStyleFilter = DashStyleFilter.System;
			SelectedIndexChanged += new EventHandler(this.ComboDashStyle_SelectedIndexChanged);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		public DashStyleFilter DashStyleFilter
		{
			get	{
				return dashStyleFilter;
			}
			set {
				dashStyleFilter = value;
				base.Items.Clear();
				// Clearing the list sets the selection to -1, which the selection handler ignores,
				// so dashStyleName keeps its earlier name.
				base.Items.AddRange (CreateDashStyleCollection(dashStyleFilter));
			}
		}

		[System.ComponentModel.Browsable(false)]
		public string[] Items
		{
			get {
				// Builds a new array on every read instead of reading the live base list; with
				// Custom it returns the customDashStyles array itself.
				return CreateDashStyleCollection(dashStyleFilter);
			}
		}

		public string[] CustomDashStyles
		{
			get	{
				return customDashStyles;
			}
			set {
				customDashStyles = value;
				// With any other filter the array is only stored, and it is listed once the filter
				// is switched to Custom.
				if (DashStyleFilter == DashStyleFilter.Custom) {
					base.Items.Clear();
					base.Items.AddRange (CreateDashStyleCollection(dashStyleFilter));
				}
			}
		}

		public string DashStyleName
		{
			get {
				return dashStyleName;
			}
			set {
				dashStyleName = value;
				Text = dashStyleName;
			}
		}

		public DashStyle DashStyle
		{
			get {
				// Resolved on every read, so it follows the most recent selection or assigned
				// name.
				return DashStyleHelper.GetDashStyle(dashStyleName);
			}
		}

		public float[] DashPattern
		{
			get {
				return DashStyleHelper.GetDashPattern(dashStyleName);
			}
		}

		private string[] CreateDashStyleCollection(DashStyleFilter dsf)
		{
			switch (dsf)
			{
				case DashStyleFilter.System:
					return new string[] {DashStyle.Dash.ToString(),
						DashStyle.DashDot.ToString(),
						DashStyle.DashDotDot.ToString(),
						DashStyle.Dot.ToString(),
						DashStyle.Solid.ToString()};

				case DashStyleFilter.Custom:
					return customDashStyles;

				default:
					return null;
			}
		}

		private bool HasState(DrawItemState org, DrawItemState mask)
		{
			// True when any bit of mask is set in org.
			return ((org & mask) != 0);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Graphics g = e.Graphics;
			int	X = 4;

			// Only the open list gets a background, which shows the selection highlight.
			if (DroppedDown)	e.DrawBackground();

			// Index -1 occurs when nothing is selected, so the edit area then shows a solid
			// sample; the name drawn here is local to this row.
			string dashStyleName = (e.Index == -1) ? DashStyle.Solid.ToString() : (string)base.Items[e.Index];

			// A highlighted row in the open list is drawn in white, and every other row in
			// ForeColor.
			using (Brush br = new SolidBrush(DroppedDown && HasState(e.State, DrawItemState.Selected) ? Color.White : ForeColor))
			{
				using (Pen	pen	= new Pen(br, 2))
				{
					pen.DashStyle = DashStyleHelper.GetDashStyle(dashStyleName);
					if (pen.DashStyle == DashStyle.Custom)
						pen.DashPattern = DashStyleHelper.GetDashPattern(dashStyleName);

					// The line runs from x=4 to 75 px short of the right edge, at half the item
					// height; with width 160 it spans x 4 to 85, and the name fills x 90 to 160.
					g.DrawLine (pen, X, e.Bounds.Top + (ItemHeight / 2), e.Bounds.Width - 75, e.Bounds.Top + (ItemHeight / 2));
				}

				g.DrawString (dashStyleName, e.Font, br, new Rectangle(e.Bounds.Width - 70, e.Bounds.Top, 70, ItemHeight));
			}

			base.OnDrawItem(e);
		}

		protected override void OnDropDownStyleChanged(EventArgs	e)
		{
			// Any other style is set back right away, so the list stays non-editable and
			// owner-drawn.
			if (DropDownStyle != ComboBoxStyle.DropDownList)
				DropDownStyle = ComboBoxStyle.DropDownList;
		}


		private void ComboDashStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.SelectedIndex >= 0)
				dashStyleName = base.Items[this.SelectedIndex].ToString();
		}
	}
}
