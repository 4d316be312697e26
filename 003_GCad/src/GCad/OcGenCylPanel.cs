/*
 * Builds a docked WinForms panel of input controls and runs a small state machine over them,
 * without yet computing any geometry of its own. Each numeric box is re-parsed on every text
 * change, and the parse helpers record the result only by recoloring the box, red on failure.
 * UpdateState then reads those colors back through IsValid to enable or disable the buttons. Two
 * flags set the order of steps: Create Intersections enables the start/end group, and Create
 * Points enables Apply. Clear or a change of type resets both flags, and the type also decides
 * which of the paired controls that share a position are shown.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;


namespace GCad {
public class OcGenCylPanel: Panel, IDialogPanel
{
	/// <summary>
	/// Most controls are fields because later handlers read or toggle them; purely static labels,
	/// separators and groups stay locals in Init.
	/// </summary>
	TextBox nameBox;
	RadioButton rbCircles, rbLines, rbHelix;
	TextBox topBox, botBox;
	Button startButton, endButton;
	Label isLabel, rotLabel;
	RadioButton rbAtoB, rbBtoA, rbAlter;
	CheckBox cbDir;
	TextBox isBox, rotBox, ptsBox, startBox, endBox;
	GroupBox angleGroup;
	Button cutButton, ptsButton, clearButton, applyButton;

	/// <summary>
	/// Set only through Init(GQViewBox); the parameterless constructor leaves it null.
	/// </summary>
	GQViewBox _view;
	/// <summary>
	/// _isecCreated must be true before the start/end group is usable, and _ptsCreated before Apply
	/// is; both fall back to false together on Clear or a type change.
	/// </summary>
	bool _isecCreated, _ptsCreated;
	/// <summary>
	/// 0 is helix, 1 is circles and 2 is surface lines; -1 is held only until the constructor's
	/// UpdateType(1), so that first call is never skipped as a repeat.
	/// </summary>
	int _selectedType;

	/// <summary>
	/// Reduces an angle into [0, 360) by taking the fractional part of v/360. The cast truncates
	/// toward zero, so negatives need the final shift: for -30, v/360 is about -0.083, the cast
	/// gives 0, r is -30 and the result is 330. For 725, the cast gives 2 and r is 5.
	/// </summary>
	static double Mod360 (double v)
	{
		double r = 360.0 * (v / 360.0 - (int)(v / 360.0));
		return r >= 0.0 ? r : r + 360.0;
	}

	/// <summary>
	/// Rounds to three decimals and formats with the invariant culture, so the text always uses '.'
	/// and can be read back by ParseDouble; 1.23456 becomes "1.235".
	/// </summary>
	static string FormatDouble (double v)
	{
		return Convert.ToString (Math.Round (v*1000.0)/1000.0, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Shifts the angle into [-180, 180) before formatting. For 270, Mod360(450) is 90 and the
	/// result is -90; for 180, Mod360(360) is 0, so it shows as -180.
	/// </summary>
	static string FormatAngle (double v)
	{
		return FormatDouble (Mod360 (v + 180.0) - 180.0);
	}

	/// <summary>
	/// Accepts a comma as the decimal separator, so "1,5" reaches the invariant parser as "1.5"
	/// whatever the user's locale.
	/// </summary>
	static string NormDouble (TextBox box)
	{
		return box.Text.Replace (',', '.');
	}

	static double ParseDouble (TextBox box)
	{
		return double.Parse (NormDouble (box), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Validity lives only in the box's ForeColor: the parse helpers set Color.Red (red component
	/// 255) on failure and SystemColors.ControlText on success, and this test reads the red channel
	/// back.
	/// </summary>
	static bool IsValid (TextBox box)
	{
		return box.ForeColor.R == 0;
	}

	/// <summary>
	/// Accepts angles from -360 to 360 inclusive; text that fails to parse and values out of range
	/// both turn the box red and return NaN. For "400" the parse succeeds, the range test fails,
	/// and the code falls through to the red branch.
	/// </summary>
	static double ParseAngleBox (TextBox box)
	{
		try {
			double v = ParseDouble (box);
			if (v >= -360 && v <= 360) {
				box.ForeColor = SystemColors.ControlText;
				return v;
			}
		} catch (Exception e) {
		}
		box.ForeColor = Color.Red;
		return Double.NaN;
	}

	/// <summary>
	/// Accepts zero and any positive real. "NaN" parses, but NaN &gt;= 0 is false, so it is
	/// rejected like "-1".
	/// </summary>
	static double ParseNonNegRealBox (TextBox box)
	{
		try {
			double v = ParseDouble (box);
			if (v >= 0) {
				box.ForeColor = SystemColors.ControlText;
				return v;
			}
		} catch (Exception e) {
		}
		box.ForeColor = Color.Red;
		return Double.NaN;
	}

	/// <summary>
	/// Uses int.Parse with the current culture and no comma rewriting, so "2.0" or "2,0" fail; 0
	/// and negatives are rejected too. int.MinValue is the failure marker.
	/// </summary>
	static int ParsePosIntBox (TextBox box)
	{
		try {
			int v = int.Parse (box.Text);
			if (v >= 1) {
				box.ForeColor = SystemColors.ControlText;
				return v;
			}
		} catch (Exception e) {
		}
		box.ForeColor = Color.Red;
		return int.MinValue;
	}

	public OcGenCylPanel () : base ()
	{
		Init ();
	}

	void Init ()
	{
		// The locals are children of the panel, reachable later only through the Controls tree.
		GroupBox nameGroup = null;
		GroupBox typeGroup = null;
		Panel sep1 = null;
		Panel sep2 = null;
		GroupBox cutGroup = null;
		Label topLabel = null;
		Label botLabel = null;
		Panel sep3 = null;
		GroupBox orderGroup = null;
		Label startLabel = null;
		Label endLabel = null;
		Label ptsLabel = null;
		Panel botPanel = null;

		_selectedType = -1;
		_isecCreated = false;
		_ptsCreated = false;

		nameGroup = new GroupBox ();

		nameBox = new TextBox ();

		sep1 = new Panel ();

		typeGroup = new GroupBox ();

		rbCircles = new RadioButton ();

		rbLines = new RadioButton ();

		rbHelix = new RadioButton ();

		sep3 = new Panel ();

		cutGroup = new GroupBox ();

		topLabel = new Label ();

		topBox = new TextBox ();

		botLabel = new Label ();

		botBox = new TextBox ();

		cutButton = new Button ();

		isLabel = new Label ();

		isBox = new TextBox ();

		rotLabel = new Label ();

		rotBox = new TextBox ();

		sep2 = new Panel ();

		angleGroup = new GroupBox ();

		startButton = new Button ();

		endButton = new Button ();

		startLabel = new Label ();

		startBox = new TextBox ();

		endLabel = new Label ();

		endBox = new TextBox ();

		orderGroup = new GroupBox ();

		rbAtoB = new RadioButton ();

		rbBtoA = new RadioButton ();

		rbAlter = new RadioButton ();

		cbDir = new CheckBox ();

		ptsLabel = new Label ();

		ptsBox = new TextBox ();

		ptsButton = new Button ();

		botPanel = new Panel ();

		applyButton = new Button ();

		clearButton = new Button ();

		// Layout is suspended on every container that gets children, so docking runs once when the
		// matching ResumeLayout calls at the end are made, not after each property set.
		botPanel.SuspendLayout ();
		nameGroup.SuspendLayout ();
		typeGroup.SuspendLayout ();
		cutGroup.SuspendLayout ();
		angleGroup.SuspendLayout ();
		SuspendLayout ();

		// 
		// nameGroup
		// 
		nameGroup.Controls.Add (nameBox);
		nameGroup.Dock = DockStyle.Top;
		nameGroup.Location = new Point (0, 0);
		nameGroup.Name = "nameGroup";
		nameGroup.Size = new System.Drawing.Size (144, 48);
		nameGroup.TabIndex = 0;
		nameGroup.TabStop = false;
		nameGroup.Text = "Name:";
		// 
		// nameBox
		// 
		nameBox.Anchor = (AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right);
		nameBox.Location = new Point (8, 16);
		nameBox.Size = new System.Drawing.Size (128, 20);
		nameBox.TabIndex = 0;
		nameBox.Text = "";
		// Name entry and the three type radio buttons start disabled, so the type chosen by
		// UpdateType(1) at the end of Init is the one in force.
		nameBox.Enabled = false;
		// 
		// sep3
		// 
		sep3.Dock = DockStyle.Top;
		sep3.Location = new Point (8, 8);
		sep3.Size = new System.Drawing.Size (280, 8);
		sep3.TabIndex = 0;
		// 
		// typeGroup
		// 
		typeGroup.Controls.Add (rbCircles);
		typeGroup.Controls.Add (rbLines);
		typeGroup.Controls.Add (rbHelix);
		typeGroup.Dock = DockStyle.Top;
		typeGroup.Location = new Point (152, 0);
		typeGroup.Name = "typeGroup";
		typeGroup.Size = new System.Drawing.Size (128, 48);
		typeGroup.TabIndex = 1;
		typeGroup.TabStop = false;
		typeGroup.Text = "Type:";
		// 
		// rbCircles
		// 
		rbCircles.Text = "Circles";
		rbCircles.Location = new Point (8, 12);
		rbCircles.Size = new System.Drawing.Size (88, 32);
		// All three type buttons share OnTypeChanged. Because they sit in the same GroupBox,
		// checking one unchecks the others, and the handler fires for both the old and the new
		// button.
		rbCircles.CheckedChanged += new EventHandler (OnTypeChanged);
		rbCircles.TabIndex = 1;
		// 
		// rbLines
		// 
		rbLines.Text = "Surface Lines";
		rbLines.Location = new Point (96, 12);
		rbLines.Size = new System.Drawing.Size (88, 32);
		rbLines.CheckedChanged += new EventHandler (OnTypeChanged);
		rbLines.TabIndex = 2;
		// 
		// rbHelix
		// 
		rbHelix.Text = "Helix";
		rbHelix.Location = new Point (184, 12);
		rbHelix.Size = new System.Drawing.Size (88, 32);
		rbHelix.CheckedChanged += new EventHandler (OnTypeChanged);
		rbHelix.TabIndex = 3;
		rbCircles.Enabled = false;
		rbLines.Enabled = false;
		rbHelix.Enabled = false;
		// 
		// sep1
		// 
		sep1.Dock = DockStyle.Top;
		sep1.Location = new Point (8, 8);
		sep1.Size = new System.Drawing.Size (280, 8);
		// 
		// cutGroup
		// 
		cutGroup.Controls.Add (topBox);
		cutGroup.Controls.Add (botLabel);
		cutGroup.Controls.Add (topLabel);
		cutGroup.Controls.Add (botBox);
		cutGroup.Controls.Add (rotLabel);
		cutGroup.Controls.Add (rotBox);
		cutGroup.Controls.Add (isLabel);
		cutGroup.Controls.Add (isBox);
		cutGroup.Controls.Add (cutButton);
		cutGroup.Dock = DockStyle.Top;
		cutGroup.Location = new Point (8, 64);
		cutGroup.Name = "cutGroup";
		cutGroup.Size = new System.Drawing.Size (280, 80);
		cutGroup.TabIndex = 12;
		cutGroup.TabStop = false;
		cutGroup.Text = "Intersections:";
		// 
		// topLabel
		// 
		topLabel.Location = new Point (8, 16);
		topLabel.Name = "topLabel";
		topLabel.Size = new System.Drawing.Size (72, 24);
		topLabel.Text = "Offset Top:";
		topLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// topBox
		// 
		topBox.Location = new Point (80, 16);
		topBox.Size = new System.Drawing.Size (56, 20);
		topBox.TabIndex = 12;
		// Default text is set before the handler is attached, so no parse runs during construction
		// and the box keeps its default color until first edited.
		topBox.Text = "0";
		topBox.TextAlign = HorizontalAlignment.Right;
		topBox.TextChanged += new EventHandler (OnTopChanged);
		// 
		// botLabel
		// 
		botLabel.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		botLabel.Location = new Point (144, 16);
		botLabel.Name = "botLabel";
		botLabel.Size = new System.Drawing.Size (72, 24);
		botLabel.Text = "Offset Bottom:";
		botLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// botBox
		// 
		botBox.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		botBox.Location = new Point (216, 16);
		botBox.Size = new System.Drawing.Size (56, 20);
		botBox.TabIndex = 13;
		botBox.Text = "0";
		botBox.TextAlign = HorizontalAlignment.Right;
		botBox.TextChanged += new EventHandler (OnBottomChanged);
		// 
		// isLabel
		// 
		isLabel.Location = new Point (8, 48);
		isLabel.Name = "isLabel";
		isLabel.Size = new System.Drawing.Size (72, 24);
		isLabel.Text = "Intersections:";
		isLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// isBox
		// 
		isBox.Location = new Point (80, 48);
		isBox.Size = new System.Drawing.Size (56, 20);
		isBox.TabIndex = 14;
		isBox.Text = "3";
		isBox.TextAlign = HorizontalAlignment.Right;
		isBox.TextChanged += new EventHandler (OnIntsecChanged);
		// 
		// rotLabel
		// 
		rotLabel.Location = new Point (8, 48);
		rotLabel.Name = "rotLabel";
		rotLabel.Size = new System.Drawing.Size (72, 24);
		rotLabel.Text = "Rotations:";
		rotLabel.TextAlign = ContentAlignment.MiddleLeft;
		rotLabel.Visible = false;
		// 
		// rotBox
		// 
		rotBox.Location = new Point (80, 48);
		rotBox.Size = new System.Drawing.Size (56, 20);
		rotBox.TabIndex = 14;
		rotBox.Text = "2";
		rotBox.TextAlign = HorizontalAlignment.Right;
		rotBox.TextChanged += new EventHandler (OnRotChanged);
		rotBox.Visible = false;
		// 
		// cutButton
		// 
		cutButton.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		cutButton.Location = new Point (144, 48);
		cutButton.Name = "cutButton";
		cutButton.Size = new System.Drawing.Size (128, 24);
		cutButton.TabIndex = 15;
		cutButton.Text = "Create Intersections";
		cutButton.Click += new EventHandler (OnClickIntersec);
		// 
		// sep2
		// 
		sep2.Dock = DockStyle.Top;
		sep2.Location = new Point (8, 112);
		sep2.Name = "sep2";
		sep2.Size = new System.Drawing.Size (280, 8);
		// 
		// angleGroup
		// 
		angleGroup.Controls.Add (startBox);
		angleGroup.Controls.Add (endLabel);
		angleGroup.Controls.Add (startLabel);
		angleGroup.Controls.Add (endBox);
		angleGroup.Controls.Add (startButton);
		angleGroup.Controls.Add (endButton);
		angleGroup.Controls.Add (rbAtoB);
		angleGroup.Controls.Add (rbBtoA);
		angleGroup.Controls.Add (rbAlter);
		angleGroup.Controls.Add (cbDir);
		angleGroup.Controls.Add (orderGroup);
		angleGroup.Controls.Add (ptsLabel);
		angleGroup.Controls.Add (ptsBox);
		angleGroup.Controls.Add (ptsButton);
		angleGroup.Dock = DockStyle.Top;
		angleGroup.Location = new Point (8, 120);
		angleGroup.Name = "angleGroup";
		angleGroup.Size = new System.Drawing.Size (280, 160);
		angleGroup.TabIndex = 20;
		angleGroup.TabStop = false;
		angleGroup.Text = "Start/End-Point:";
		// 
		// startButton
		// 
		startButton.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
		startButton.Location = new Point (8, 24);
		startButton.Name = "startButton";
		startButton.Size = new System.Drawing.Size (128, 24);
		startButton.TabIndex = 20;
		startButton.Text = "Start Point";
		startButton.Click += new EventHandler (OnClickStart);
		// 
		// endButton
		// 
		endButton.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		endButton.Location = new Point (144, 24);
		endButton.Name = "endButton";
		endButton.Size = new System.Drawing.Size (128, 24);
		endButton.TabIndex = 21;
		endButton.Text = "End Point";
		endButton.Click += new EventHandler (OnClickEnd);
		// 
		// startLabel
		// 
		startLabel.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
		startLabel.Location = new Point (8, 64);
		startLabel.Name = "startLabel";
		startLabel.Size = new System.Drawing.Size (72, 24);
		startLabel.Text = "Start Angle:";
		startLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// startBox
		// 
		startBox.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
		startBox.Location = new Point (80, 64);
		startBox.Name = "startBox";
		startBox.Size = new System.Drawing.Size (56, 20);
		startBox.TabIndex = 22;
		startBox.Text = "0";
		startBox.TextAlign = HorizontalAlignment.Right;
		startBox.Enabled = false;
		// 
		// endLabel
		// 
		endLabel.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		endLabel.Location = new Point (144, 64);
		endLabel.Name = "endLabel";
		endLabel.Size = new System.Drawing.Size (72, 24);
		endLabel.Text = "End Angle:";
		endLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// endBox
		// 
		endBox.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		endBox.Location = new Point (216, 64);
		endBox.Name = "endBox";
		endBox.Size = new System.Drawing.Size (56, 20);
		endBox.TabIndex = 23;
		endBox.Text = "360";
		endBox.TextAlign = HorizontalAlignment.Right;
		endBox.TextChanged += new EventHandler (OnEndChanged);
		// 
		// orderGroup
		// 
		orderGroup.Anchor = (AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right);
		orderGroup.Location = new Point (8, 88);
		orderGroup.Size = new System.Drawing.Size (264, 32);
		// 
		// rbAtoB
		// 
		rbAtoB.Text = "Forward";
		rbAtoB.Location = new Point (16, 96);
		rbAtoB.Size = new System.Drawing.Size (88, 20);
		rbAtoB.CheckedChanged += new EventHandler (OnOrderChanged);
		rbAtoB.TabIndex = 24;
		// Setting Checked here already raises OnOrderChanged, since the handler was attached on
		// the line above.
		rbAtoB.Checked = true;
		// 
		// rbBtoA
		// 
		rbBtoA.Text = "Backward";
		rbBtoA.Location = new Point (104, 96);
		rbBtoA.Size = new System.Drawing.Size (88, 20);
		rbBtoA.CheckedChanged += new EventHandler (OnOrderChanged);
		rbBtoA.TabIndex = 25;
		// 
		// rbAlter
		// 
		rbAlter.Text = "Alternating";
		rbAlter.Location = new Point (192, 96);
		rbAlter.Size = new System.Drawing.Size (88, 20);
		rbAlter.CheckedChanged += new EventHandler (OnOrderChanged);
		rbAlter.TabIndex = 26;
		// 
		// cbDir
		// 
		cbDir.Text = "Clockwise";
		// cbDir sits at the same position as rbAlter; UpdateType shows cbDir only for helix and
		// rbAlter only for the other types, so they never overlap on screen.
		cbDir.Location = new Point (192, 96);
		cbDir.Size = new System.Drawing.Size (88, 20);
		cbDir.AutoCheck = true;
		cbDir.Checked = true;
		cbDir.CheckedChanged += new EventHandler (OnDirChanged);
		cbDir.TabIndex = 26;
		// 
		// ptsLabel
		// 
		ptsLabel.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
		ptsLabel.Location = new Point (8, 128);
		ptsLabel.Name = "ptsLabel";
		ptsLabel.Size = new System.Drawing.Size (72, 24);
		ptsLabel.Text = "Points:";
		ptsLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// ptsBox
		// 
		ptsBox.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
		ptsBox.Location = new Point (80, 128);
		ptsBox.Size = new System.Drawing.Size (56, 20);
		ptsBox.TabIndex = 30;
		ptsBox.Text = "10";
		ptsBox.TextAlign = HorizontalAlignment.Right;
		ptsBox.TextChanged += new EventHandler (OnPtsChanged);
		// 
		// ptsButton
		// 
		ptsButton.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		ptsButton.Location = new Point (144, 128);
		ptsButton.Name = "ptsButton";
		ptsButton.Size = new System.Drawing.Size (128, 24);
		ptsButton.TabIndex = 31;
		ptsButton.Text = "Create Points";
		ptsButton.Click += new EventHandler (OnClickPts);
		// 
		// botPanel
		// 
		botPanel.Controls.Add (applyButton);
		botPanel.Controls.Add (clearButton);
		botPanel.Dock = DockStyle.Fill;
		botPanel.Location = new Point (8, 312);
		botPanel.Name = "botPanel";
		botPanel.Size = new System.Drawing.Size (280, 32);
		botPanel.TabIndex = 40;
		// 
		// applyButton
		// 
		applyButton.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
		applyButton.Location = new Point (8, 8);
		applyButton.Name = "applyButton";
		applyButton.Size = new System.Drawing.Size (80, 24);
		applyButton.TabIndex = 42;
		applyButton.Text = "Apply";
		applyButton.Click += new EventHandler (OnClickApply);
		// 
		// clearButton
		// 
		clearButton.Anchor = (AnchorStyles.Top|AnchorStyles.Right);
		clearButton.Location = new Point (192, 8);
		clearButton.Name = "clearButton";
		clearButton.Size = new System.Drawing.Size (80, 24);
		clearButton.TabIndex = 43;
		clearButton.Text = "Clear";
		clearButton.Click += new EventHandler (OnClickClear);
		//
		// OcGenCylPanel
		//
		DockPadding.All = 8;
		AutoScrollMinSize = new System.Drawing.Size (296, 400);
		AutoScroll = true;
		// Controls docked Top stack in reverse order of adding: nameGroup, added last, ends up
		// topmost, and botPanel, added first with Fill, takes the space left below angleGroup.
		// Reordering these Add calls reorders the panel.
		Controls.Add (botPanel);
		Controls.Add (angleGroup);
		Controls.Add (sep2);
		Controls.Add (cutGroup);
		Controls.Add (sep1);
		Controls.Add (typeGroup);
		Controls.Add (sep3);
		Controls.Add (nameGroup);
		Dock = DockStyle.Fill;
		Name = "OcGenCylPanel";
		Size = new System.Drawing.Size (296, 352);
		botPanel.ResumeLayout (false);
		nameGroup.ResumeLayout (false);
		typeGroup.ResumeLayout (false);
		cutGroup.ResumeLayout (false);
		angleGroup.ResumeLayout (false);
		ResumeLayout (false);
		// Because _selectedType is still -1, this call always runs: it checks Circles, hides the
		// helix-only controls and sets the initial button states.
		UpdateType (1);
	}

	public
	virtual
	void Init (GQViewBox view)
	{
		_view = view;
	}

	public
	virtual
	void SetVisible (bool v)
	{
		Visible = v;
	}

	/// <summary>
	/// Repeat calls with the current type return at once. _selectedType is stored before the
	/// Checked assignments because setting rbCircles.Checked raises OnTypeChanged, which calls back
	/// here with the same type and is stopped by this test.
	/// </summary>
	void UpdateType (int type)
	{
		if (_selectedType != type) {
			_selectedType = type;
			rbHelix.Checked = (type == 0);
			rbCircles.Checked = (type == 1);
			rbLines.Checked = (type == 2);

			rotLabel.Visible = (type == 0);
			rotBox.Visible = (type == 0);
			cbDir.Visible = (type == 0);

			isLabel.Visible = (type != 0);
			isBox.Visible = (type != 0);
			rbAlter.Visible = (type != 0);

			// Switching type drops any progress, so the user has to create intersections and
			// points again before Apply can be used.
			_isecCreated = false;
			_ptsCreated = false;
			UpdateState ();
		}
	}

	/// <summary>
	/// Recomputes every gated button from the two flags and the box colors. The start/end group and
	/// Clear follow _isecCreated, Apply follows _ptsCreated, Create Intersections needs valid top,
	/// bottom and intersection boxes, and Create Points needs valid point and end boxes.
	/// </summary>
	void UpdateState ()
	{
		angleGroup.Enabled = _isecCreated;
		applyButton.Enabled = _ptsCreated;
		clearButton.Enabled = _isecCreated;

		cutButton.Enabled = IsValid (topBox) && IsValid (botBox) && IsValid (isBox);
		ptsButton.Enabled = IsValid (ptsBox) && IsValid (endBox);
	}

	void OnTypeChanged (object sender, EventArgs e)
	{
		int type;
		
		// Reads the radio buttons instead of the sender, so the result is the same whichever
		// button's event fired; when nothing is checked it falls to type 2.
		if (rbHelix.Checked) {
			type = 0;
		} else if (rbCircles.Checked) {
			type = 1;
		} else {
			type = 2;
		}

		UpdateType (type);
	}

	void OnClickIntersec (object sender, EventArgs e)
	{
		// Only sets the flag; the start/end controls become usable through UpdateState.
		_isecCreated = true;
		UpdateState ();
	}

	void OnClickPts (object sender, EventArgs e)
	{
		// Marks points as created, and with it Apply becomes enabled.
		_ptsCreated = true;
		UpdateState ();
	}

	void OnClickClear (object sender, EventArgs e)
	{
		// Returns to the first step: the start/end group, Apply and Clear all disable.
		_isecCreated = false;
		_ptsCreated = false;
		UpdateState ();
	}
	void OnClickApply (object sender, EventArgs e)
	{
	}

	void OnTopChanged (object sender, EventArgs e)
	{
		// The parsed value is not kept; the call matters for the color it leaves on topBox, which
		// UpdateState then reads.
		double bot = ParseNonNegRealBox (topBox);
		UpdateState ();
	}

	void OnBottomChanged (object sender, EventArgs e)
	{
		// Same pattern for the bottom offset: validate by color, then re-gate the buttons.
		double bot = ParseNonNegRealBox (botBox);
		UpdateState ();
	}

	void OnIntsecChanged (object sender, EventArgs e)
	{
		// A count of 0 or non-numeric text turns isBox red, and UpdateState then disables Create
		// Intersections.
		int v = ParsePosIntBox (isBox);
		UpdateState ();
	}

	void OnRotChanged (object sender, EventArgs e)
	{
		// rotBox is colored here, but UpdateState does not read its color, so it does not gate any
		// button.
		int v = ParsePosIntBox (rotBox);
		UpdateState ();
	}

	void OnOrderChanged (object sender, EventArgs e)
	{
	}

	void OnDirChanged (object sender, EventArgs e)
	{
	}

	void OnClickStart (object sender, EventArgs e)
	{
	}

	void OnClickEnd (object sender, EventArgs e)
	{
	}

	void OnEndChanged (object sender, EventArgs e)
	{
		// Angle range is -360 to 360; a red endBox disables Create Points through UpdateState.
		double w = ParseAngleBox (endBox);
		UpdateState ();
	}

	void OnPtsChanged (object sender, EventArgs e)
	{
		// The number of points must be a whole number of at least 1 for Create Points to stay
		// enabled.
		int v = ParsePosIntBox (ptsBox);
		UpdateState ();
	}
}
}
