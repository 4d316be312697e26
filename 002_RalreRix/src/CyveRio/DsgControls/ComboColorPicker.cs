namespace CyveRio.DsgControls
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	#endregion

	/// <summary>
	/// Displays a combobox that allows the user to chose from some colors
	/// </summary>
	public class ComboColorPicker: ComboBoxWithoutMouseWheel
	{	


		/// <summary>
		/// This assigns the colorFilter field and fills the item list from it.
		/// </summary>
		public ComboColorPicker()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle= ComboBoxStyle.DropDownList;
			this.Width=160;
			this.MinimumSize = new Size(120,0);
			
			// This creator creates a default item list
			this.customColors = new string[]{"White", "Black", "Red", "Green", "Blue", "Yellow", "Orange"};
			
			this.colorFilter = ColorFilter.All;
			
			base.Items.Clear();
			base.Items.AddRange(this.CreateColorCollection(this.colorFilter));

			this.SelectedIndexChanged += new EventHandler(ComboColorPicker_SelectedIndexChanged);
		}


		#region Disposal
		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}
		#endregion Disposal

		#region Class Constants

		private const int RECTCOLOR_LEFT = 4;		// Left of colour rect
		private const int RECTCOLOR_TOP = 2;		// Top of colour rect
		private const int RECTCOLOR_WIDTH = 40;		// Width of colour rect
		private const int RECTTEXT_MARGIN = 10;		// Left margin for text
		/// <summary>
		/// Text starts at 4 + 40 + 10 = 54 pixels, just past the swatch and its margin.
		/// </summary>
		private const int RECTTEXT_LEFT = RECTCOLOR_LEFT + RECTCOLOR_WIDTH + RECTTEXT_MARGIN;		// Left of text area

		#endregion Class Constants


		#region Class Variables
		private ColorFilter colorFilter;
		private string[] customColors;
		
		#endregion Class Variables


		#region Class Properties

		/// <summary>
		/// Gets/Sets the color filter to use when viewing the dropdown
		/// list
		/// </summary>
		public ColorFilter ColorFilter
		{
			get{return this.colorFilter;}
			set
			{
				this.colorFilter = value;

				// Reset the selection to the top
				base.Items.Clear();
				base.Items.AddRange(this.CreateColorCollection(this.colorFilter)); 
			}
		}
		
		/// <summary>
		/// Gets the collection of colors available in this control
		/// </summary>
		[Browsable(false)]
		public string[] Items
		{
			// Hides the base Items. Each read builds a new array from the current filter rather
			// than returning the list shown.
			get{return this.CreateColorCollection(this.colorFilter);}
		}

		/// <summary>
		/// Gets/Sets a collection of color names to be used when the 
		/// current ColorFilter property is set to Custom.
		/// </summary>
		public String[] CustomColors
		{
			get{return this.customColors;}
			set
			{
				this.customColors = value;

				// Refresh the control list
				if(this.ColorFilter == ColorFilter.Custom)
				{
					base.Items.Clear();
					base.Items.AddRange(this.CreateColorCollection(this.colorFilter)); 
				}
			}
		}
		
		/// <summary>
		/// Gets/Sets the name of the currently selected colour
		/// </summary>
		public string ColorName
		{
			get{return this.colorName;}
			set
			{	
				this.colorName = value;
				this.color = ColorHelper.GetColor(this.colorName);
				this.Text = this.colorName;
			}
		}
		/// <summary>
		/// Gets/Sets the integer value of the current selected colour
		/// </summary>
		[Browsable(false)]
		public int ColorInt
		{
			// Reads the stored color, which setting ColorName or ColorInt updates.
			get{return this.color.ToArgb();}
			set
			{
				this.color = Color.FromArgb(value);
				this.colorName = ColorHelper.FormatColor(this.color);
				this.Text = this.colorName;
			}
		}
		
		/// <summary>
		/// Gets the colour of this control
		/// </summary>
		[Browsable(false)]
		public Color Color
		{
			get{return color;}
		}
		#endregion Class Properties

		#region Class Methods
		/// <summary>
		/// This method returns a filtered array of colors depending
		/// on what settings were chosen
		/// </summary>
		/// <param name="cf">ColorFilter enumerator</param>
		/// <returns>An array of color names</returns>
		private string[] CreateColorCollection(ColorFilter cf) 
		{
			// Specify the start colour index to use
			int firstColor = 0;
			
			// Specify the number of colours to use
			int lastColor = 0;

			// Custom returns the caller-supplied array itself, not a copy.
			if(this.colorFilter == ColorFilter.Custom)
			{
				return this.customColors;
			}

			// lastColor is a count, not an end index. Web starts at index 28 and takes 140 names,
			// ending at 167. Filters not listed leave a count of 0 and an empty array.
			switch(this.colorFilter) 
			{
				case ColorFilter.All:
					firstColor = 1;				
					lastColor = 167;
					break;
				case ColorFilter.System:
					firstColor = 1;				
					lastColor = 27;
					break;
				case ColorFilter.Web:
					firstColor = 28;				
					lastColor = 140;
					break;
			}

			// Create collection
			string[] colorCollection = new string[lastColor];

			// Variables
			int j = firstColor;
			for (int i = 0; i < lastColor; i++)
			{
				// We don't want the empty color Name
				colorCollection[i]=Color.FromKnownColor((KnownColor)j).Name;

				// Move onto next color
				j++;
			}
		
			return colorCollection;
		}


		/// <summary>
		/// Test to see if the state specified is available in the mask
		/// </summary>
		/// <param name="org">Original state</param>
		/// <param name="mask">Mask to test</param>
		/// <returns>True of False</returns>
		private bool HasState(DrawItemState org, DrawItemState mask)
		{
			return (org & mask) != 0;
		}

		
		/// <summary>
		/// Draw each item in the combo, and place the text after the blob of colour
		/// </summary>
		/// <param name="e">Draw event arguments</param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Get the graphics area
			Graphics	graphics	= e.Graphics;
			// Default colour for initial combo load or no selection
			Color		fillColor	= Color.Empty;
			int drawLeft= RECTCOLOR_LEFT;
			
			// Draw the background if we are dropped down
			if(this.DroppedDown)
				e.DrawBackground();

			// Update the index colour, but if resetting to top item, then
			// change the index colour to the currently selected colour
			if (e.Index == -1)
				fillColor = this.SelectedIndex < 0 ? fillColor : ColorHelper.GetColor(this.SelectedText);
			else		
				fillColor = ColorHelper.GetColor((string)base.Items[e.Index]);

				// Draw the colour in the area
			graphics.FillRectangle(				
				new SolidBrush(fillColor),				// Fill colour
				drawLeft,							// Left offset
				e.Bounds.Top + RECTCOLOR_TOP,	// Top offset
				RECTCOLOR_WIDTH,						// Width
				this.ItemHeight - RECTCOLOR_TOP * 2	// Height
				);

			// Draw a rectangle around a colour
			graphics.DrawRectangle(Pens.Black, drawLeft, e.Bounds.Top + RECTCOLOR_TOP, RECTCOLOR_WIDTH, this.ItemHeight - RECTCOLOR_TOP*2);

			// Due to a weird bug, we need to specify the forecolor when the control is dropped down
			// but is being displayed on screen, so we check those two states first
			Brush brush = new SolidBrush(this.DroppedDown && HasState(e.State, DrawItemState.Selected) ? Color.White : this.ForeColor);

			try
			{
				// Draw the text after the colour
				graphics.DrawString(fillColor.Name, e.Font, brush, new Rectangle(RECTTEXT_LEFT, e.Bounds.Top, e.Bounds.Width - RECTTEXT_LEFT, this.ItemHeight));
			}
			finally
			{
				// Clean up the brush
				if(brush != null)
					brush.Dispose();
			}

			base.OnDrawItem (e);
		}


		/// <summary>
		/// Owner drawing assumes a fixed list. Reassigning raises this event again, but the check
		/// stops a second change.
		/// </summary>
		protected override void OnDropDownStyleChanged(EventArgs e)
		{
			//Override any setting of the DropDownStyle to Simple
			if (DropDownStyle != ComboBoxStyle.DropDownList) 
				DropDownStyle = ComboBoxStyle.DropDownList;			
		}
		#endregion Class Methods

		#region Class Fields

		// Currently selected colour
		private Color color = Color.Empty; 
		private string colorName;
		#endregion Class Fields

      

		#region Class Event Handlers
		private void ComboColorPicker_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Color fillColor;
			// Only colorName is refreshed here. The color field keeps its previous value until
			// ColorName or ColorInt is set. A cleared selection (-1) leaves colorName as it was.
			if (this.SelectedIndex < 0) return;
			fillColor = ColorHelper.GetColor(base.Items[this.SelectedIndex].ToString());
			colorName= ColorHelper.FormatColor(fillColor);
		}
		#endregion Class Event Handlers

	}

}
