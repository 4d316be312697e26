/*
 * Provides a scrolling WinForms panel that edits the intersection settings held in a GQViewBox's
 * Viewer.SecData: shape type, position, rotation, size, number of intersections and step sizes.
 * Init() builds and docks every control with no view attached, so the type, position and
 * intersection groups stay disabled until Init(view) supplies a view and UpdateType copies its
 * IntersecType and SecData values into the boxes. Each text box's TextChanged handler parses and
 * range-checks its text and turns the box red when the text is rejected. On success it writes one
 * SecData field, asks the Viewer to move, rotate or resize the shape, and repaints the view. The
 * _updating and _changeType flags keep those handlers, and the radio-button handler, from writing
 * values back while UpdateType fills the controls itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Globalization;

namespace GCad
{
	/// <summary>Intersection property panel.</summary>
	public class OcIntersecPanel : Panel, IDialogPanel
	{
		/// <summary>
		/// Transformation names for the Plane and None types. Each entry's position is the
		/// transCombo index, and UpdateTransform stores that index plus one in SecData.PModeStep,
		/// so the order of the entries matters.
		/// </summary>
		static private string[] BOX_TRF = new string[8];
		/// <summary>
		/// Same layout as BOX_TRF, but entry 7 reads "Radius", for the Cylinder type (type 2).
		/// </summary>
		static private string[] CYL_TRF = new string[8];
		/// <summary>
		/// Used for the Face type (type 3). Entry 6 is "Distance" and entry 7 is empty, so the
		/// combo still holds eight entries and the index-to-PModeStep mapping is the same for every
		/// type.
		/// </summary>
		static private string[] FACE_TRF = new string[8];
		/// <summary>
		/// Radio-button captions. The array index is the type number used throughout the panel,
		/// because Init adds the buttons to typeGroup in this order and UpdateType looks them up
		/// with typeGroup.Controls[type].
		/// </summary>
		static private string[] TYPE_ITEMS = new string[4];

		private TextBox nameBox;
		private GroupBox typeGroup;
		private GroupBox posGroup;
		private TextBox xBox;
		private TextBox yBox;
		private TextBox zBox;
		private TextBox rxBox;
		private TextBox ryBox;
		private TextBox rzBox;
		private Label hLabel;
		private Label wLabel;
		private Label rLabel;
		private Label distLabel;
		private TextBox hBox;
		private TextBox wBox;
		private TextBox rBox;
		private TextBox distBox;
		private GroupBox cutGroup;
		private TextBox cutBox;
		private ComboBox transCombo;
		private TextBox stepBox;
		private TextBox angleBox;
		private Label mmLabel;
		private Label degLabel;
		private Button cutButton;
		private Button clearButton;
		private Button alignButton;

		/// <summary>
		/// Owner of the SecData being edited. It stays null until Init(view) is called; the
		/// handlers return early while it is null.
		/// </summary>
		private GQViewBox _view = null;
		/// <summary>
		/// Set while UpdateType writes SecData values into the controls, so their change handlers
		/// and UpdateTransform ignore those programmatic edits and do not write the values back.
		/// </summary>
		private bool _updating = false;
		/// <summary>
		/// Set only while UpdateType checks a radio button itself, so OnTypeChanged does not
		/// re-enter UpdateType.
		/// </summary>
		private bool _changeType = false;
		/// <summary>
		/// Starts at -1, which matches no type, so the first UpdateType call always checks a radio
		/// button.
		/// </summary>
		private int _selectedType = -1;

		/// <summary>
		/// Fills the static caption tables once, before any panel is constructed.
		/// </summary>
		static OcIntersecPanel()
		{
			BOX_TRF[0] = "X";
			BOX_TRF[1] = "Y";
			BOX_TRF[2] = "Z";
			BOX_TRF[3] = "Rot X";
			BOX_TRF[4] = "Rot Y";
			BOX_TRF[5] = "Rot Z";
			BOX_TRF[6] = "Length";
			BOX_TRF[7] = "Width";

			CYL_TRF[0] = "X";
			CYL_TRF[1] = "Y";
			CYL_TRF[2] = "Z";
			CYL_TRF[3] = "Rot X";
			CYL_TRF[4] = "Rot Y";
			CYL_TRF[5] = "Rot Z";
			CYL_TRF[6] = "Length";			
			CYL_TRF[7] = "Radius";			

			FACE_TRF[0] = "X";
			FACE_TRF[1] = "Y";
			FACE_TRF[2] = "Z";
			FACE_TRF[3] = "Rot X";
			FACE_TRF[4] = "Rot Y";
			FACE_TRF[5] = "Rot Z";
			FACE_TRF[6] = "Distance";
			FACE_TRF[7] = "";

			TYPE_ITEMS[0] = "None";
			TYPE_ITEMS[1] = "Plane";
			TYPE_ITEMS[2] = "Cylinder";
			TYPE_ITEMS[3] = "Face";
		}

		/// <summary>
		/// Reduces an angle in degrees into the range [0, 360).
		/// </summary>
		private static double Mod360(double v)
		{
			// Subtracting the truncated quotient leaves the fractional turn with the sign of v.
			// For example, v = -30 gives 360 * (-0.0833 - 0) = -30, and v = 750 gives 360 *
			// (2.0833 - 2) = 30.
			double m = 360.0*(v/360.0-(int)(v/360.0));
			// A negative remainder is moved up one full turn, so -30 becomes 330.
			return m >= 0 ? m : m + 360.0;
		}

		private static string FormatDouble(double v)
		{
			// Rounds to three decimals and formats with the invariant culture, so the text always
			// uses a dot. For example, 1.23456 becomes 1235 / 1000, shown as "1.235".
			return Convert.ToString((double)System.Math.Round(v*1000)/1000.0, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Shows an angle in the range [-180, 180). For example, 270 becomes Mod360(450) - 180 =
		/// -90, and 180 becomes Mod360(360) - 180 = -180.
		/// </summary>
		private static string FormatAngle(double v)
		{
			return FormatDouble(Mod360(v+180.0)-180.0);
		}

		/// <summary>
		/// Turns every comma into a dot, so "1,5" is read as 1.5. A grouped value such as "1,000"
		/// therefore becomes "1.000", which is 1.
		/// </summary>
		private static string NormDouble(TextBox box)
		{
			return box.Text.Replace(',', '.');
		}

		/// <summary>
		/// Parses with the invariant culture after comma normalisation. It throws on text that
		/// cannot be parsed; the callers below catch that.
		/// </summary>
		private static double ParseDouble(TextBox box)
		{
			return double.Parse(NormDouble(box), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Accepts an angle from -360 to 360 inclusive. Out-of-range or unparseable text turns the
		/// box red and returns NaN, which every caller treats as "leave SecData unchanged".
		/// </summary>
		private static double ParseAngleBox(TextBox box)
		{
			double v;
			try
			{
				v = ParseDouble(box);
				if(v >= -360 && v <= 360)
				{
					box.ForeColor = System.Drawing.SystemColors.ControlText;
					return v;
				}
			}
			catch(Exception){}
			box.ForeColor = System.Drawing.Color.Red;
			return double.NaN;
		}

		/// <summary>
		/// Accepts an angle greater than 0 and at most 360, so 0 and negative steps are rejected.
		/// It is used for the rotation step box.
		/// </summary>
		private static double ParsePosAngleBox(TextBox box)
		{
			double v;
			try
			{
				v = ParseDouble(box);
				if(v > 0 && v <= 360)
				{
					box.ForeColor = System.Drawing.SystemColors.ControlText;
					return v;
				}
			}
			catch(Exception){}
			box.ForeColor = System.Drawing.Color.Red;
			return double.NaN;
		}

		/// <summary>
		/// Accepts any parsable number, with no range check. It is used for the X, Y and Z position
		/// boxes.
		/// </summary>
		private static double ParseRealBox(TextBox box)
		{
			double v;
			try
			{
				v = ParseDouble(box);
				box.ForeColor = System.Drawing.SystemColors.ControlText;
				return v;
			}
			catch(Exception){}
			box.ForeColor = System.Drawing.Color.Red;
			return double.NaN;
		}

		/// <summary>
		/// Accepts only numbers greater than 0. It is used for the translation step box.
		/// </summary>
		private static double ParsePosRealBox(TextBox box)
		{
			double v;
			try
			{
				v = ParseDouble(box);
				if(v > 0)
				{
					box.ForeColor = System.Drawing.SystemColors.ControlText;
					return v;
				}
			}
			catch(Exception){}
			box.ForeColor = System.Drawing.Color.Red;
			return double.NaN;
		}

		/// <summary>
		/// Accepts 0 and positive numbers. It is used for height, width, radius and distance.
		/// </summary>
		private static double ParseNonNegRealBox(TextBox box)
		{
			double v;
			try
			{
				v = ParseDouble(box);
				if(v >= 0)
				{
					box.ForeColor = System.Drawing.SystemColors.ControlText;
					return v;
				}
			}
			catch(Exception){}
			box.ForeColor = System.Drawing.Color.Red;
			return double.NaN;
		}

		/// <summary>
		/// Integer counterpart of the parsers above. It accepts 1 or more.
		/// </summary>
		private static int ParsePosIntBox(TextBox box)
		{
			int v;
			try
			{
				// Uses int.Parse with the current culture and without comma normalisation, unlike
				// the double parsers.
				v = int.Parse(box.Text);
				if(v >= 1)
				{
					box.ForeColor = System.Drawing.SystemColors.ControlText;
					return v;
				}
			}
			catch(Exception){}
			box.ForeColor = System.Drawing.Color.Red;
			// Returns int.MinValue instead of NaN on failure. OnCutBoxChanged relies on its own
			// val > 0 test to reject it.
			return int.MinValue;
		}

		/// <summary>Object constructor.</summary>
		public OcIntersecPanel()
		{
			this.Init();
		}

		/// <summary>
		/// Builds the whole control tree. Layout is suspended on each container while children are
		/// added and positioned, then resumed without forcing an immediate layout.
		/// </summary>
		private void Init()
		{
			GroupBox nameGroup = new GroupBox();
			this.nameBox = new TextBox();
			this.typeGroup = new GroupBox();
			Panel topPanel = new Panel();
			Panel sep1Panel = new Panel();
			this.posGroup = new GroupBox();
			Label xLabel = new Label();
			this.xBox = new TextBox();
			Label yLabel = new Label();
			this.yBox = new TextBox();
			Label zLabel = new Label();
			this.zBox = new TextBox();
			GroupBox sepGroup = new GroupBox();
			Label rxLabel = new Label();
			this.rxBox = new TextBox();
			Label ryLabel = new Label();
			this.ryBox = new TextBox();
			Label rzLabel = new Label();
			this.rzBox = new TextBox();
			Panel sep2Panel = new Panel();
			this.hLabel = new Label();
			this.hBox = new TextBox();
			this.rLabel = new Label();
			this.rBox = new TextBox();
			this.wLabel = new Label();
			this.wBox = new TextBox();
			this.distLabel = new Label();
			this.distBox = new TextBox();
			GroupBox sep3Group = new GroupBox();
			this.cutGroup = new GroupBox();
			Label cutLabel = new Label();
			this.cutBox = new TextBox();
			Label stepLabel = new Label();
			this.stepBox = new TextBox();
			Label rotLabel = new Label();
			this.angleBox = new TextBox();
			Label transLabel = new Label();
			this.transCombo = new ComboBox();			
			Panel botPanel = new Panel();
			this.clearButton = new Button();
			this.alignButton = new Button();
			this.cutButton = new Button();
			nameGroup.SuspendLayout();
			typeGroup.SuspendLayout();
			posGroup.SuspendLayout();
			cutGroup.SuspendLayout();
			botPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// nameGroup
			// 
			nameGroup.Controls.Add(this.nameBox);
			nameGroup.Dock = System.Windows.Forms.DockStyle.Top;
			nameGroup.Location = new System.Drawing.Point(0, 0);
			nameGroup.Size = new System.Drawing.Size(144, 48);
			nameGroup.TabIndex = 0;
			nameGroup.TabStop = false;
			nameGroup.Text = "Name:";
			nameGroup.Name = "nameGroup";
			// 
			// nameBox
			// 
			this.nameBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.nameBox.Location = new System.Drawing.Point(8, 16);
			this.nameBox.Size = new System.Drawing.Size(128, 20);
			this.nameBox.Text = "";
			this.nameBox.TabIndex = 1;
			this.nameBox.Name = "nameBox";
			this.nameBox.Enabled = false;
			// 
			// topPanel
			// 
			topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			topPanel.Location = new System.Drawing.Point(8, 8);
			topPanel.Size = new System.Drawing.Size(256, 8);
			topPanel.TabStop = false;
			// 
			// typeGroup
			// 
			this.typeGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.typeGroup.Location = new System.Drawing.Point(152, 0);
			this.typeGroup.Size = new System.Drawing.Size(104, 48);
			this.typeGroup.TabIndex = 2;
			this.typeGroup.TabStop = false;
			this.typeGroup.Text = "Type:";
			this.typeGroup.Name = "typeGroup";
			// Adds one radio button per TYPE_ITEMS entry and nothing else to typeGroup, which
			// keeps each control's index in typeGroup.Controls equal to its type number.
			for(int i=0; i<TYPE_ITEMS.Length; i++)
			{
				RadioButton button = new RadioButton();
				button.Text = TYPE_ITEMS[i];
				// Spaces the buttons 72 pixels apart, so button 2 sits at x = 152.
				button.Location = new Point(i*72+8, 16);
				button.Size = new Size(72, 24);
				button.CheckedChanged += new System.EventHandler(this.OnTypeChanged);				
				button.TabIndex = i+4;
				// Only indices 0 to 2 (None, Plane, Cylinder) can be clicked. The Face button is
				// created but disabled, although UpdateType can still check it when the view's
				// IntersecType is 3.
				button.Enabled = i < 3;
				button.Name = string.Format("radioButton{0}", i);
				typeGroup.Controls.Add(button);
			}
			// 
			// sep1Panel
			// 
			sep1Panel.Dock = System.Windows.Forms.DockStyle.Top;
			sep1Panel.Location = new System.Drawing.Point(8, 8);
			sep1Panel.Size = new System.Drawing.Size(256, 8);
			sep1Panel.TabStop = false;
			// 
			// posGroup
			// 
			this.posGroup.Controls.Add(xLabel);
			this.posGroup.Controls.Add(this.xBox);
			this.posGroup.Controls.Add(yLabel);
			this.posGroup.Controls.Add(this.yBox);
			this.posGroup.Controls.Add(zLabel);
			this.posGroup.Controls.Add(this.zBox);
			this.posGroup.Controls.Add(rxLabel);
			this.posGroup.Controls.Add(this.rxBox);
			this.posGroup.Controls.Add(ryLabel);
			this.posGroup.Controls.Add(this.ryBox);
			this.posGroup.Controls.Add(rzLabel);
			this.posGroup.Controls.Add(this.rzBox);
			this.posGroup.Controls.Add(this.wLabel);
			this.posGroup.Controls.Add(this.wBox);
			this.posGroup.Controls.Add(this.hLabel);
			this.posGroup.Controls.Add(this.hBox);
			this.posGroup.Controls.Add(this.distLabel);
			this.posGroup.Controls.Add(this.distBox);
			this.posGroup.Controls.Add(this.rLabel);
			this.posGroup.Controls.Add(this.rBox);
			this.posGroup.Controls.Add(sepGroup);
			this.posGroup.Controls.Add(sep3Group);
			this.posGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.posGroup.Location = new System.Drawing.Point(8, 64);
			this.posGroup.Size = new System.Drawing.Size(256, 160);
			this.posGroup.TabIndex = 14;
			this.posGroup.TabStop = false;
			this.posGroup.Text = "Position:";
			this.posGroup.Name = "posGroup";
			// 
			// xLabel
			// 
			xLabel.Location = new System.Drawing.Point(8, 24);
			xLabel.Size = new System.Drawing.Size(56, 24);
			xLabel.Text = "X:";
			xLabel.TextAlign = ContentAlignment.MiddleLeft;
			xLabel.Name = "xLabel";
			// 
			// yLabel
			// 
			yLabel.Location = new System.Drawing.Point(8, 56);
			yLabel.Size = new System.Drawing.Size(56, 24);
			yLabel.Text = "Y:";
			yLabel.TextAlign = ContentAlignment.MiddleLeft;
			yLabel.Name = "yLabel";
			// 
			// zLabel
			// 
			zLabel.Location = new System.Drawing.Point(8, 88);
			zLabel.Size = new System.Drawing.Size(56, 24);
			zLabel.Text = "Z:";
			zLabel.TextAlign = ContentAlignment.MiddleLeft;
			zLabel.Name = "zLabel";
			// 
			// xBox
			// 
			this.xBox.Location = new System.Drawing.Point(64, 24);
			this.xBox.Size = new System.Drawing.Size(56, 20);
			this.xBox.TabIndex = 15;
			this.xBox.Text = "0";
			this.xBox.TextAlign = HorizontalAlignment.Right;
			this.xBox.Name = "xBox";
			this.xBox.TextChanged += new System.EventHandler(this.OnXBoxChanged);
			// 
			// yBox
			// 
			this.yBox.Location = new System.Drawing.Point(64, 56);
			this.yBox.Size = new System.Drawing.Size(56, 20);
			this.yBox.TabIndex = 16;
			this.yBox.Text = "0";
			this.yBox.TextAlign = HorizontalAlignment.Right;
			this.yBox.Name = "yBox";
			this.yBox.TextChanged += new System.EventHandler(this.OnYBoxChanged);
			// 
			// zBox
			// 
			this.zBox.Location = new System.Drawing.Point(64, 88);
			this.zBox.Size = new System.Drawing.Size(56, 20);
			this.zBox.TabIndex = 17;
			this.zBox.Text = "0";
			this.zBox.TextAlign = HorizontalAlignment.Right;
			this.zBox.Name = "zBox";
			this.zBox.TextChanged += new System.EventHandler(this.OnZBoxChanged);
			// 
			// rxLabel
			// 
			rxLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			rxLabel.Location = new System.Drawing.Point(136, 24);
			rxLabel.Size = new System.Drawing.Size(56, 24);
			rxLabel.Text = "Rot X:";
			rxLabel.TextAlign = ContentAlignment.MiddleLeft;
			rxLabel.Name = "rxLabel";
			// 
			// ryLabel
			// 
			ryLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			ryLabel.Location = new System.Drawing.Point(136, 56);
			ryLabel.Size = new System.Drawing.Size(56, 24);
			ryLabel.Text = "Rot Y:";
			ryLabel.TextAlign = ContentAlignment.MiddleLeft;
			ryLabel.Name = "ryLabel";
			// 
			// rzLabel
			// 
			rzLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			rzLabel.Location = new System.Drawing.Point(136, 88);
			rzLabel.Size = new System.Drawing.Size(56, 24);
			rzLabel.Text = "Rot Z:";
			rzLabel.TextAlign = ContentAlignment.MiddleLeft;
			rzLabel.Name = "rzLabel";
			// 
			// rxBox
			// 
			this.rxBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.rxBox.Location = new System.Drawing.Point(192, 24);
			this.rxBox.Size = new System.Drawing.Size(56, 20);
			this.rxBox.TabIndex = 18;
			this.rxBox.Text = "0";
			this.rxBox.TextAlign = HorizontalAlignment.Right;
			this.rxBox.Name = "rxBox";
			this.rxBox.TextChanged += new System.EventHandler(this.OnRxBoxChanged);
			// 
			// ryBox
			// 
			this.ryBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.ryBox.Location = new System.Drawing.Point(192, 56);
			this.ryBox.Size = new System.Drawing.Size(56, 20);
			this.ryBox.TabIndex = 19;
			this.ryBox.Text = "0";
			this.ryBox.TextAlign = HorizontalAlignment.Right;
			this.ryBox.Name = "ryBox";
			this.ryBox.TextChanged += new System.EventHandler(this.OnRyBoxChanged);
			// 
			// rzBox
			// 
			this.rzBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.rzBox.Location = new System.Drawing.Point(192, 88);
			this.rzBox.Size = new System.Drawing.Size(56, 20);
			this.rzBox.TabIndex = 20;
			this.rzBox.Text = "0";
			this.rzBox.TextAlign = HorizontalAlignment.Right;
			this.rzBox.Name = "rzBox";
			this.rzBox.TextChanged += new System.EventHandler(this.OnRzBoxChanged);
			// 
			// distLabel
			// 
			this.distLabel.Location = new System.Drawing.Point(8, 128);
			this.distLabel.Name = "distLabel";
			this.distLabel.Size = new System.Drawing.Size(56, 24);
			this.distLabel.Text = "Distance:";
			this.distLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// distBox
			// 
			this.distBox.Location = new System.Drawing.Point(64, 128);
			this.distBox.Size = new System.Drawing.Size(56, 20);
			this.distBox.TabIndex = 21;
			this.distBox.Text = "0";
			this.distBox.TextAlign = HorizontalAlignment.Right;
			this.distBox.TextChanged += new System.EventHandler(this.OnDistBoxChanged);
			this.distBox.Name = "distBox";
			// 
			// hLabel
			// 
			this.hLabel.Location = new System.Drawing.Point(8, 128);
			this.hLabel.Name = "hLabel";
			this.hLabel.Size = new System.Drawing.Size(56, 24);
			this.hLabel.Text = "Height:";
			this.hLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// hBox
			// 
			this.hBox.Location = new System.Drawing.Point(64, 128);
			this.hBox.Size = new System.Drawing.Size(56, 20);
			this.hBox.TabIndex = 21;
			this.hBox.Text = "0";
			this.hBox.TextAlign = HorizontalAlignment.Right;
			this.hBox.TextChanged += new System.EventHandler(this.OnHBoxChanged);
			this.hBox.Name = "hBox";
			// 
			// rLabel
			// 
			this.rLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.rLabel.Location = new System.Drawing.Point(136, 128);
			this.rLabel.Size = new System.Drawing.Size(56, 24);
			this.rLabel.Text = "Radius:";
			this.rLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.rLabel.Name = "rLabel";
			// 
			// rBox
			// 
			this.rBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.rBox.Location = new System.Drawing.Point(192, 128);
			this.rBox.Name = "rBox";
			this.rBox.Size = new System.Drawing.Size(56, 20);
			this.rBox.TabIndex = 22;
			this.rBox.Text = "0";
			this.rBox.TextAlign = HorizontalAlignment.Right;
			this.rBox.TextChanged += new System.EventHandler(this.OnRBoxChanged);
			// 
			// wLabel
			// 
			this.wLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.wLabel.Location = new System.Drawing.Point(136, 128);
			this.wLabel.Name = "wLabel";
			this.wLabel.Size = new System.Drawing.Size(56, 24);
			this.wLabel.Text = "Width:";
			this.wLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// wBox
			// 
			this.wBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.wBox.Location = new System.Drawing.Point(192, 128);
			this.wBox.Name = "wBox";
			this.wBox.Size = new System.Drawing.Size(56, 20);
			this.wBox.TabIndex = 22;
			this.wBox.Text = "0";
			this.wBox.TextAlign = HorizontalAlignment.Right;
			this.wBox.TextChanged += new System.EventHandler(this.OnWBoxChanged);
			// 
			// sepGroup
			// 
			sepGroup.Anchor = AnchorStyles.Top;
			sepGroup.Location = new System.Drawing.Point(128, 8);
			sepGroup.Size = new System.Drawing.Size(2, 104);
			sepGroup.TabStop = false;
			// 
			// sep3Group
			// 
			sep3Group.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			sep3Group.Location = new System.Drawing.Point(8, 116);
			sep3Group.Size = new System.Drawing.Size(240, 2);
			sep3Group.TabStop = false;
			// 
			// cutGroup
			// 
			cutGroup.Controls.Add(cutLabel);
			cutGroup.Controls.Add(this.cutBox);
			cutGroup.Controls.Add(transLabel);
			cutGroup.Controls.Add(this.transCombo);
			cutGroup.Controls.Add(stepLabel);
			cutGroup.Controls.Add(this.stepBox);
			cutGroup.Controls.Add(rotLabel);
			cutGroup.Controls.Add(this.angleBox);
			cutGroup.Dock = System.Windows.Forms.DockStyle.Top;
			cutGroup.Location = new Point(8, 232);
			cutGroup.Name = "cutGroup";
			cutGroup.Size = new System.Drawing.Size(256, 112);
			cutGroup.TabIndex = 23;
			cutGroup.TabStop = false;
			cutGroup.Text = "Intersections:";
			// 
			// cutLabel
			// 
			cutLabel.Location = new Point(8, 16);
			cutLabel.Name = "cutLabel";
			cutLabel.Size = new System.Drawing.Size(136, 24);
			cutLabel.Text = "Number of Intersections:";
			cutLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cutBox
			// 
			this.cutBox.Location = new Point(160, 16);
			this.cutBox.Name = "cutBox";
			this.cutBox.Size = new System.Drawing.Size(72, 20);
			this.cutBox.TabIndex = 24;
			this.cutBox.Text = "1";
			this.cutBox.TextAlign = HorizontalAlignment.Right;
			this.cutBox.TextChanged += new EventHandler(OnCutBoxChanged);
			// 
			// transLabel
			// 
			transLabel.Location = new Point(8, 48);
			transLabel.Name = "transLabel";
			transLabel.Size = new System.Drawing.Size(136, 24);
			transLabel.Text = "Transformation:";
			transLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// transCombo
			// 
			this.transCombo.Items.AddRange(BOX_TRF);
			this.transCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.transCombo.Location = new Point(160, 48);
			this.transCombo.Name = "transCombo";
			this.transCombo.Size = new Size(72, 21);
			this.transCombo.TabIndex = 25;
			this.transCombo.SelectedIndexChanged += new EventHandler(OnTransformChanged);
			// The handler is attached before this assignment, so it runs UpdateTransform. That
			// call returns at once because no view exists yet.
			this.transCombo.SelectedIndex = 0;
			// 
			// stepLabel
			// 
			stepLabel.Location = new Point(8, 80);
			stepLabel.Name = "stepLabel";
			stepLabel.Size = new Size(72, 24);
			stepLabel.Text = "Trans. Step";
			stepLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// stepBox
			// 
			this.stepBox.Location = new Point(80, 80);
			this.stepBox.Name = "stepBox";
			this.stepBox.Size = new Size(40, 20);
			this.stepBox.TabIndex = 26;
			this.stepBox.Text = "5";
			this.stepBox.TextAlign = HorizontalAlignment.Right;
			this.stepBox.TextChanged += new EventHandler(OnStepBoxChanged);
			// 
			// rotLabel
			// 
			rotLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			rotLabel.Location = new Point(136, 80);
			rotLabel.Name = "rotLabel";
			rotLabel.Size = new Size(72, 24);
			rotLabel.Text = "Rot. Step:";
			rotLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// angleBox
			// 
			this.angleBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.angleBox.Location = new Point(208, 80);
			this.angleBox.Name = "angleBox";
			this.angleBox.Size = new Size(40, 20);
			this.angleBox.TabIndex = 27;
			this.angleBox.Text = "15";
			this.angleBox.TextAlign = HorizontalAlignment.Right;
			this.angleBox.TextChanged += new EventHandler(OnAngleBoxChanged);
			// 
			// sep2Panel
			// 
			sep2Panel.Dock = System.Windows.Forms.DockStyle.Top;
			sep2Panel.Location = new Point(8, 224);
			sep2Panel.Size = new System.Drawing.Size(256, 8);
			// 
			// botPanel
			// 
			botPanel.Controls.Add(this.clearButton);
			botPanel.Controls.Add(this.alignButton);
			botPanel.Controls.Add(this.cutButton);
			botPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			botPanel.Location = new Point(8, 344);
			botPanel.Name = "botPanel";
			botPanel.Size = new Size(256, 40);
			botPanel.TabIndex = 27;
			// 
			// cutButton
			// 
			this.cutButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
			this.cutButton.Location = new Point(0, 8);
			this.cutButton.Size = new System.Drawing.Size(72, 24);
			this.cutButton.TabIndex = 28;
			this.cutButton.Text = "Create";
			this.cutButton.Name = "cutButton";
			this.cutButton.Click += new EventHandler(OnClickCut);
			// 
			// alignButton
			// 
			this.alignButton.Anchor = AnchorStyles.Top;
			this.alignButton.Location = new Point(84, 8);
			this.alignButton.Name = "alignButton";
			this.alignButton.Size = new Size(88, 24);
			this.alignButton.TabIndex = 29;
			this.alignButton.Text = "Align to Plane";
			this.alignButton.Click += new EventHandler(this.OnClickAlign);
			// 
			// clearButton
			// 
			this.clearButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.clearButton.Location = new Point(184, 8);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new Size(72, 24);
			this.clearButton.TabIndex = 30;
			this.clearButton.Text = "Clear";
			this.clearButton.Click += new EventHandler(this.OnClickClear);
			// 
			// OcIntersecPanel
			// 
			this.AutoScroll = true;
			// Scroll bars appear once the panel is smaller than 312 by 432 pixels.
			this.AutoScrollMinSize = new System.Drawing.Size(312, 432);
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DockPadding.All = 8;
			this.Name = "OcIntersecPanel";
			this.Size = new System.Drawing.Size(272, 392);
			// WinForms docks the last-added control first. nameGroup, added last, therefore ends
			// up at the top, and botPanel, added first, fills what is left at the bottom. Changing
			// the order of these Add calls changes the vertical order on screen.
			this.Controls.Add(botPanel);
			this.Controls.Add(cutGroup);
			this.Controls.Add(sep2Panel);
			this.Controls.Add(this.posGroup);
			this.Controls.Add(sep1Panel);
			this.Controls.Add(this.typeGroup);
			this.Controls.Add(topPanel);
			this.Controls.Add(nameGroup);
			nameGroup.ResumeLayout(false);
			typeGroup.ResumeLayout(false);
			posGroup.ResumeLayout(false);
			cutGroup.ResumeLayout(false);
			botPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			// With _view still null, this checks "None", disables typeGroup and the editing
			// groups, and loads BOX_TRF into the combo without touching any SecData.
			this.UpdateType(0);
			this.UpdateTransform();
		}

		/// <summary>
		/// Attaches the view and shows its current IntersecType, or type 0 when the view is null.
		/// That loads the view's SecData into the boxes and enables the groups for any type other
		/// than 0.
		/// </summary>
		public virtual void Init(GQViewBox view)
		{
			this._view = view;
			this.UpdateType(this._view != null ? this._view.IntersecType : 0);
		}

		public virtual void SetVisible(bool v)
		{
			this.Visible = v;
		}
		/// <summary>
		/// Sets up a small "..." button at (8,16) whose click opens OnClickColor's colour picker.
		/// </summary>
		private void InitColorButton(Button button, string name, int tab)
		{
			button.Name = name;
			button.TabIndex = tab;
			button.BackColor = Color.Gainsboro;
			button.Location = new Point(8, 16);
			button.Size = new Size(72, 24);
			button.Text = "...";
			button.Click += new EventHandler(this.OnClickColor);
		}

		/// <summary>
		/// Repaints the attached view, if any, by calling ReFresh(false) on it.
		/// </summary>
		private void ReFresh()
		{
			if(this._view != null) 
				this._view.ReFresh(false);
		}

		/// <summary>
		/// Makes type the shown type. It syncs the radio buttons, switches which size fields are
		/// visible, enables or disables editing, swaps the combo captions, and when a view exists
		/// stores the type in it and reloads every box from SecData.
		/// </summary>
		private void UpdateType(int type)
		{
			// Type selection is possible only with a view, independent of which type is shown.
			this.typeGroup.Enabled = (this._view != null);
			// When type equals the current selection, the radio buttons are left alone. OnClickCut
			// depends on this so that it only reloads fields.
			if(type != this._selectedType)
			{			
				this._selectedType = type;
				// Relies on typeGroup.Controls holding only the radio buttons, in type order.
				RadioButton butt = this.typeGroup.Controls[type] as RadioButton;
				if(!butt.Checked)
				{
					this._changeType = true;
					butt.Checked = true;
					this._changeType = false;
				}
			}
			// Worked case for type 2 (Cylinder): height and radius are shown while width and
			// distance are hidden. Types 0 and 1 show height and width, and type 3 shows only
			// distance.
			this.hLabel.Visible = (type != 3);
			this.hBox.Visible = (type != 3);
			this.distLabel.Visible = (type == 3);
			this.distBox.Visible = (type == 3);
			this.wLabel.Visible = (type < 2);
			this.wBox.Visible = (type < 2);
			this.rLabel.Visible = (type == 2);
			this.rBox.Visible = (type == 2);
			// Type 0 ("None") and a missing view both leave the position and intersection groups
			// and the Create and Align buttons disabled. The Clear button is not affected.
			bool enabled = (this._view != null && type != 0);
			
			this.posGroup.Enabled = enabled;
			this.cutGroup.Enabled = enabled;
			this.cutButton.Enabled = enabled;
			this.alignButton.Enabled = enabled;

			// Choosing the caption list only relabels the eight combo entries. Their indices, and
			// so the PModeStep values, are the same for every type.
			string[] items = (type == 2) ? CYL_TRF : ((type == 3) ? FACE_TRF : BOX_TRF);
			this.transCombo.Items.Clear();
			this.transCombo.Items.AddRange(items);

			if(this._view != null)
			{
				// Every TextChanged and SelectedIndexChanged event raised by the assignments below
				// is ignored until the flag is cleared at the end of this block.
				this._updating = true;
				this._view.IntersecType = type;
				this.xBox.Text = FormatDouble(this._view.Viewer.SecData.PX);
				this.yBox.Text = FormatDouble(this._view.Viewer.SecData.PY);
				this.zBox.Text = FormatDouble(this._view.Viewer.SecData.PZ);
				this.rxBox.Text = FormatAngle(this._view.Viewer.SecData.PXA);
				this.ryBox.Text = FormatAngle(this._view.Viewer.SecData.PYA);
				this.rzBox.Text = FormatAngle(this._view.Viewer.SecData.PZA);
				this.hBox.Text = FormatDouble(this._view.Viewer.SecData.PHeight);
				this.wBox.Text = FormatDouble(this._view.Viewer.SecData.PWidth);
				this.rBox.Text = FormatDouble(this._view.Viewer.SecData.CRadius);
				// The intersection count is a plain integer, shown without the three-decimal
				// rounding used for the other fields.
				this.cutBox.Text = this._view.Viewer.SecData.PNumStep.ToString();
				this.stepBox.Text = FormatDouble(this._view.Viewer.SecData.PMovStep);
				this.angleBox.Text = FormatDouble(this._view.Viewer.SecData.PRotStep);
				// PModeStep is stored one-based, so a PModeStep of 1 selects combo entry 0.
				this.transCombo.SelectedIndex = (int)this._view.Viewer.SecData.PModeStep-1;
				this._updating = false;
			}
		}

		/// <summary>
		/// Writes the combo's choice back to SecData.PModeStep as index + 1. It is skipped while
		/// UpdateType is filling the controls or when no view is attached.
		/// </summary>
		private void UpdateTransform()
		{
			if(this._updating || this._view == null)
				return;
			this._view.Viewer.SecData.PModeStep = (uint)(this.transCombo.SelectedIndex+1);
		}

		// Event Handlers
		private void OnTypeChanged(object sender, System.EventArgs e)
		{
            // Ignores the CheckedChanged events that UpdateType causes when it checks a button
            // itself.
            if(this._changeType) 
                return;
			RadioButton button = sender as RadioButton;
			// The sender's position in typeGroup.Controls is its type number.
			int index = this.typeGroup.Controls.IndexOf(button);
			this.UpdateType(index);
		}

		private void OnTransformChanged(object sender, EventArgs e)
		{
			this.UpdateTransform();
		}

		/// <summary>
		/// Position handlers: after a valid number is stored in PX, PY or PZ, the Viewer moves the
		/// intersection shape and the view repaints. Rejected text leaves SecData unchanged.
		/// </summary>
		private void OnXBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseRealBox(this.xBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PX = val;
				this._view.Viewer.MoveIntersec();
				this.ReFresh();
			}
		}

		private void OnYBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseRealBox(this.yBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PY = val;
				this._view.Viewer.MoveIntersec();
				this.ReFresh();
			}
		}

		private void OnZBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseRealBox(this.zBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PZ = val;
				this._view.Viewer.MoveIntersec();
				this.ReFresh();
			}
		}

		/// <summary>
		/// Rotation handlers store PXA, PYA or PZA in degrees, accepting values from -360 to 360,
		/// and have the Viewer rotate the shape.
		/// </summary>
		private void OnRxBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseAngleBox(this.rxBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PXA = val;
				this._view.Viewer.RotIntersec();
				this.ReFresh();
			}
		}

		private void OnRyBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseAngleBox(this.ryBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PYA = val;
				this._view.Viewer.RotIntersec();
				this.ReFresh();
			}
		}

		private void OnRzBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseAngleBox(this.rzBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PZA = val;
				this._view.Viewer.RotIntersec();
				this.ReFresh();
			}
		}

		/// <summary>
		/// Size handlers for height, width and radius accept values of 0 or more, then have the
		/// Viewer resize the shape.
		/// </summary>
		private void OnHBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseNonNegRealBox(this.hBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PHeight = val;
				this._view.Viewer.ZoomIntersec();
				this.ReFresh();
			}
		}

		private void OnWBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseNonNegRealBox(this.wBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PWidth = val;
				this._view.Viewer.ZoomIntersec();
				this.ReFresh();
			}
		}
		private void OnRBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseNonNegRealBox(this.rBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.CRadius = val;
				this._view.Viewer.ZoomIntersec();
				this.ReFresh();
			}
		}

		/// <summary>
		/// A valid distance only triggers a repaint of the view; no SecData field or Viewer method
		/// is used here.
		/// </summary>
		private void OnDistBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParseNonNegRealBox(this.distBox);
			if(!double.IsNaN(val))
			{
				this.ReFresh();
			}
		}

		/// <summary>
		/// Stores the number of intersections in SecData.PNumStep. No Viewer method is called here,
		/// only a repaint.
		/// </summary>
		private void OnCutBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			int val = ParsePosIntBox(this.cutBox);
			// Only a count of 1 or more reaches this branch, so the uint cast below cannot wrap.
			if(val > 0)
			{
				this._view.Viewer.SecData.PNumStep = (uint)val;
				this.ReFresh();
			}
		}

		/// <summary>
		/// Translation step must be greater than 0. It is stored in PMovStep, after which the
		/// Viewer resizes the shape and the view repaints.
		/// </summary>
		private void OnStepBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParsePosRealBox(this.stepBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PMovStep = val;
				this._view.Viewer.ZoomIntersec();
				this.ReFresh();
			}
		}

		/// <summary>
		/// Rotation step must lie in (0, 360]. It is stored in PRotStep, followed by the same
		/// resize and repaint.
		/// </summary>
		private void OnAngleBoxChanged(object sender, System.EventArgs e)
		{
			if(this._updating || this._view == null)
				return;
			double val = ParsePosAngleBox(this.angleBox);
			if(!double.IsNaN(val))
			{
				this._view.Viewer.SecData.PRotStep = val;
				this._view.Viewer.ZoomIntersec();
				this.ReFresh();
			}
		}

		/// <summary>
		/// Generates the intersection lines through the Viewer, then reloads the panel from
		/// SecData.
		/// </summary>
		private void OnClickCut(object sender, System.EventArgs e)
		{
			Color oldBack = this.cutButton.BackColor;
			this.cutButton.BackColor = Color.WhiteSmoke;
			// Forces the lighter background to paint before GenSecLine runs on the UI thread; the
			// original colour is restored once generation and reloading finish.
			this.cutButton.Update();
			this._view.Viewer.GenSecLine();
			this._view.ReFresh(false);
			// Passing the current type leaves the radio buttons untouched and re-reads every box
			// from SecData under the _updating guard.
			this.UpdateType(this._selectedType);
			this.cutButton.BackColor = oldBack;
		}

		/// <summary>
		/// Removes all generated intersection lines through the Viewer, then calls
		/// UpdateMainViewerState on the view. It does nothing without a view.
		/// </summary>
		private void OnClickClear(object sender, System.EventArgs e)
		{
			if(this._view == null)
				return;
			Color oldBack = this.clearButton.BackColor;
			this.clearButton.BackColor = Color.WhiteSmoke;
			this.clearButton.Update();
			this._view.Viewer.EraseAllSecLines();
			this._view.UpdateMainViewerState();
			this.clearButton.BackColor = oldBack;
		}

		/// <summary>
		/// Puts the Viewer into a selection action through SetActionSelectIntSecCad, with the panel
		/// disabled and the Align button greyed.
		/// </summary>
		private void OnClickAlign(object sender, System.EventArgs e)
		{
			this.alignButton.BackColor = Color.Gainsboro;
			this.alignButton.Update();
			this.Enabled = false;
			EventHandler selected  = new EventHandler(this.OnFaceSelected);
			this._view.Viewer.SetActionSelectIntSecCad();
			// After a 50 ms pause on the UI thread, OnFaceSelected is called directly. That
			// restores the button colour and re-enables the panel before this handler returns.
			System.Threading.Thread.Sleep(50);
			selected.Invoke(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Opens a colour dialog preset to the clicked button's background, and sets the button's
		/// background to the colour chosen when the dialog closes with OK.
		/// </summary>
		private void OnClickColor(object sender, EventArgs e)
		{
			ColorDialog dialog = null;
			Button button = null;
			dialog = null;
			button = sender as Button;
			dialog = new ColorDialog();
			dialog.Color = button.BackColor;
			dialog.SolidColorOnly = false;
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				Color color = dialog.Color;
				button.BackColor = color;
			}
		}
		/// <summary>
		/// Ends the Align action's visual state: the button gets its normal system colour back and
		/// the panel becomes usable again.
		/// </summary>
		private void OnFaceSelected(object sender, System.EventArgs e)
		{
			this.alignButton.BackColor = SystemColors.Control;
			this.Enabled = true;
		}
	}
}
