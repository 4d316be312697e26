/*
 * Lets the user pick a boundary shape for a viewer (none, box or cylinder) and size it with
 * sliders and text boxes, writing every change straight into the viewer's boundary data. Init must
 * be called with a GQViewBox before edits reach anything; until then _view is null and the
 * handlers only keep the controls in step with each other. Each slider runs 0..100 and its paired
 * text box shows twice that, 0..200, in percent. The slider's handler turns its position into a
 * 0..1 fraction in Viewer.BndData and rebuilds the shape if it matches the active boundary type.
 * The flags _trackerChanged, _typeChanged and _axisChanged stop handlers from re-entering while
 * the code itself is changing a control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace GCad
{
	public class OcBoundaryPanel : Panel,IDialogPanel
	{
		///////////////////////////////////////////////////////////////////////
		private System.Windows.Forms.RadioButton rbNone;
		private System.Windows.Forms.RadioButton rbBox;
		private System.Windows.Forms.RadioButton rbCyl;
		private System.Windows.Forms.GroupBox boxGroup;
		private System.Windows.Forms.TrackBar xTracker;
		private System.Windows.Forms.TrackBar yTracker;
		private System.Windows.Forms.TrackBar zTracker;
		private System.Windows.Forms.TextBox xBox;
		private System.Windows.Forms.TextBox yBox;
		private System.Windows.Forms.TextBox zBox;
		private System.Windows.Forms.GroupBox cylGroup;
		private System.Windows.Forms.ComboBox axisCombo;
		private System.Windows.Forms.TrackBar rTracker;
		private System.Windows.Forms.TrackBar hTracker;
		private System.Windows.Forms.TextBox rBox;
		private System.Windows.Forms.TextBox hBox;
		/// <summary>
		/// Placeholder group, shown in the middle area when neither Box nor Cylinder is selected.
		/// </summary>
		private System.Windows.Forms.GroupBox emptyGroup;
		///////////////////////////////////////////////////////////////////////
		private GQViewBox		_view;
		///////////////////////////////////////////////////////////////////////
		private bool			_trackerChanged;
		/// <summary>
		/// Set while Init or OnTypeChanged is changing the radio buttons, so that CheckedChanged
		/// events raised by those changes do not call into the viewer again.
		/// </summary>
		private bool			_typeChanged;
		/// <summary>
		/// Set while Init or OnAxisChanged changes the axis selection, so that a programmatic
		/// SelectedIndex change is not written back to BCylAxis.
		/// </summary>
		private bool			_axisChanged;

		/// <summary>
		/// Every slider gets the same 0..100 range, which GetTrackerValue, SetTrackerValue and the
		/// x2 text display all rely on.
		/// </summary>
		static void InitTracker(TrackBar tracker)
		{
            tracker.Minimum           = 0;
            tracker.Maximum           = 100;
            tracker.SmallChange       = 5;
            tracker.LargeChange       = 20;
            tracker.TickFrequency     = 10;
		}
		/// <summary>
		/// Maps the slider position to a fraction of its range, for example 37 on 0..100 gives
		/// 0.37; this fraction is what the viewer's boundary data stores.
		/// </summary>
		static double GetTrackerValue(TrackBar tracker)
		{
			int v0 = tracker.Value;
			int v1 = tracker.Minimum;
			int v2 = tracker.Maximum;
			double val = (double)(v0 - v1)/(double)(v2 - v1);
			return val;
		}
        /// <summary>
        /// Inverse of GetTrackerValue with rounding to nearest: 0.374 gives (int)(37.4+0.5)=37 and
        /// 0.376 gives 38. The value must lie in 0..1, because TrackBar.Value throws
        /// ArgumentOutOfRangeException outside Minimum..Maximum.
        /// </summary>
        static void SetTrackerValue(TrackBar tracker,double value)
		{
			int v1 = tracker.Minimum;
			int v2 = tracker.Maximum;
			tracker.Value = (int)(v1 + value*(v2 - v1) + 0.5);
		}
		/// <summary>
		/// Reads a percent entry and returns the matching slider position, or int.MinValue when the
		/// text is not an integer in 0..200. The text colour also serves as the validity marker:
		/// normal for accepted input, red for rejected input.
		/// </summary>
		static int ParseTextBox(TextBox box)
		{
			try
			{
				int value = int.Parse(box.Text);
				if(value >= 0 && value <= 200)
				{
					box.ForeColor = SystemColors.ControlText;
					// Integer division maps 0..200 percent onto the 0..100 slider, so "75" gives
					// 37 and odd entries lose their half step.
					return value/2;
				}
			}
			catch(Exception)
			{
			}
			// Reached both when parsing throws (empty or non-numeric text) and when the number is
			// out of range; the negative result makes OnTextBoxChanged leave the slider alone.
			box.ForeColor = Color.Red;
			return int.MinValue;
		}
		///////////////////////////////////////////////////////////////////////
		public OcBoundaryPanel()
		{
			// Containers, labels and the Reset button are only locals, since no handler needs them
			// after construction; only the controls read or toggled later are fields.
			GroupBox		typeGroup = null;
			Panel			topPnl=null,midPanel=null,botPanel=null;
			Button			reset=null;
			Label			xLabel=null,xpLabel=null,yLabel=null;
			Label			ypLabel=null,zLabel=null,zpLabel=null;
			Label			axisLabel=null,hLabel=null,hpLabel=null;
			Label			rLabel=null,rpLabel=null,emptyLabel=null;

			// All guards start cleared so that the first user action on any control is handled
			// normally.
			_trackerChanged = false;
			_typeChanged    = false;
			_axisChanged    = false;

			//-----------------------------------------------------------------
			typeGroup = new System.Windows.Forms.GroupBox();
			rbNone = new System.Windows.Forms.RadioButton();
			rbBox = new System.Windows.Forms.RadioButton();
			rbCyl = new System.Windows.Forms.RadioButton();
			topPnl = new System.Windows.Forms.Panel();
			midPanel = new System.Windows.Forms.Panel();
			boxGroup = new System.Windows.Forms.GroupBox();
			xLabel = new System.Windows.Forms.Label();
			xTracker = new System.Windows.Forms.TrackBar();
			xBox = new System.Windows.Forms.TextBox();
			xpLabel = new System.Windows.Forms.Label();
			yLabel = new System.Windows.Forms.Label();
			yTracker = new System.Windows.Forms.TrackBar();
			yBox = new System.Windows.Forms.TextBox();
			ypLabel = new System.Windows.Forms.Label();
			zLabel = new System.Windows.Forms.Label();
			zTracker = new System.Windows.Forms.TrackBar();
			zBox = new System.Windows.Forms.TextBox();
			zpLabel = new System.Windows.Forms.Label();
			cylGroup = new System.Windows.Forms.GroupBox();
			axisLabel = new System.Windows.Forms.Label();
			axisCombo = new System.Windows.Forms.ComboBox();
			rLabel = new System.Windows.Forms.Label();
			rTracker = new System.Windows.Forms.TrackBar();
			rBox = new System.Windows.Forms.TextBox();
			rpLabel = new System.Windows.Forms.Label();
			hLabel = new System.Windows.Forms.Label();
			hTracker = new System.Windows.Forms.TrackBar();
			hBox = new System.Windows.Forms.TextBox();
			hpLabel = new System.Windows.Forms.Label();
			emptyGroup = new System.Windows.Forms.GroupBox();
			emptyLabel = new System.Windows.Forms.Label();

			botPanel = new System.Windows.Forms.Panel();
			reset = new System.Windows.Forms.Button();
			// Layout and TrackBar initialisation are deferred until the matching ResumeLayout and
			// EndInit calls at the end, so the controls are arranged once after all properties are
			// set.
			typeGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(zTracker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(yTracker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xTracker)).BeginInit();
			boxGroup.SuspendLayout();
			midPanel.SuspendLayout();
			cylGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(rTracker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(hTracker)).BeginInit();
			emptyGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// typeGroup
			// 
			typeGroup.Controls.Add(this.rbNone);
			typeGroup.Controls.Add(this.rbBox);
			typeGroup.Controls.Add(this.rbCyl);
			typeGroup.Dock = System.Windows.Forms.DockStyle.Top;
			typeGroup.Location = new System.Drawing.Point(8, 8);
			typeGroup.Size = new System.Drawing.Size(296, 48);
			typeGroup.TabIndex = 0;
			typeGroup.TabStop = false;
			typeGroup.Text = "Type:";
			typeGroup.Name = "typeGroup";
			// 
			// rbNone
			// 
			rbNone.Text = "None";
			rbNone.Location = new Point(8,16);
			rbNone.Size = new Size(72,24);
			// All three radio buttons share one handler, which reads the state of all of them
			// rather than looking at sender.
			rbNone.CheckedChanged += new System.EventHandler(	this.OnTypeChanged);
			rbNone.TabIndex = 1;
			rbNone.Name	    = "rbNone";
			// 
			// rbBox
			// 
			rbBox.Text = "Box";
			rbBox.Location = new Point(80,16);
			rbBox.Size = new Size(72,24);
			rbBox.CheckedChanged += new System.EventHandler(	this.OnTypeChanged);
			rbBox.TabIndex = 2;
			rbBox.Name	   = "rbBox";
			// 
			// rbCyl
			// 
			rbCyl.Text = "Cylinder";
			rbCyl.Location = new Point(156,16);
			rbCyl.Size = new Size(72,24);
			rbCyl.CheckedChanged += new System.EventHandler(	this.OnTypeChanged);
			rbCyl.TabIndex = 3;
			rbCyl.Name	   = "rbCyl";
			// 
			// topPnl
			// 
			topPnl.Dock = System.Windows.Forms.DockStyle.Top;
			topPnl.Location = new System.Drawing.Point(8, 56);
			topPnl.Size = new System.Drawing.Size(296, 8);
			topPnl.TabIndex = 0;
			// 
			// midPanel
			// 
            midPanel.Controls.Add(emptyGroup);
			midPanel.Controls.Add(cylGroup);
			midPanel.Controls.Add(boxGroup);
			// The box, cylinder and placeholder groups are all docked Fill inside this panel, so
			// they overlap; the code keeps exactly one of them visible at a time.
			midPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			midPanel.Location = new System.Drawing.Point(8, 64);
			midPanel.Name = "midPanel";
			midPanel.Size = new System.Drawing.Size(296, 157);
			midPanel.TabIndex = 0;
			// 
			// boxGroup
			// 
			boxGroup.Controls.Add(xLabel);
			boxGroup.Controls.Add(xTracker);
			boxGroup.Controls.Add(xBox);
			boxGroup.Controls.Add(xpLabel);
			boxGroup.Controls.Add(yLabel);
			boxGroup.Controls.Add(yTracker);
			boxGroup.Controls.Add(yBox);
			boxGroup.Controls.Add(ypLabel);
			boxGroup.Controls.Add(zLabel);
			boxGroup.Controls.Add(zTracker);
			boxGroup.Controls.Add(zBox);
			boxGroup.Controls.Add(zpLabel);
			boxGroup.Location = new System.Drawing.Point(24, 192);
			boxGroup.Name = "boxGroup";
			boxGroup.Size = new System.Drawing.Size(296, 157);
			boxGroup.TabIndex = 12;
			boxGroup.TabStop = false;
			boxGroup.Text = "Box:";
			// Hidden until a Box type is selected; Init and OnTypeChanged toggle it.
			boxGroup.Visible = false;
			boxGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// xLabel
			// 
			xLabel.Location = new System.Drawing.Point(8, 16);
			xLabel.Size = new System.Drawing.Size(24, 32);
			xLabel.TabIndex = 3;
			xLabel.Text = "X:";
			xLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			xLabel.Name = "xLabel";
			// 
			// xTracker
			// 
			xTracker.Anchor = System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right|System.Windows.Forms.AnchorStyles.Top;
			xTracker.AutoSize = false;
			xTracker.Location = new System.Drawing.Point(48, 16);
			xTracker.Size = new System.Drawing.Size(168, 32);
			xTracker.TabIndex = 4;
			xTracker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			xTracker.Name = "xTracker";
			// The handler is attached before InitTracker, but the default Value of 0 stays inside
			// the new 0..100 range, so no ValueChanged event fires during construction.
			xTracker.ValueChanged += new System.EventHandler(this.OnXTrackerChanged);
			InitTracker(xTracker);
			// 
			// xBox
			// 
			xBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			xBox.Location = new System.Drawing.Point(224, 24);
			xBox.Size = new System.Drawing.Size(40, 20);
			xBox.TabIndex = 5;
			// The initial text is set before TextChanged is subscribed, so it does not run
			// OnXBoxTextChanged; "0" matches the slider's starting position.
			xBox.Text = "0";
			xBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			xBox.Name = "xBox";
			xBox.TextChanged += new System.EventHandler(this.OnXBoxTextChanged);
			// 
			// xpLabel
			// 
			xpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			xpLabel.Location = new System.Drawing.Point(264, 16);
			xpLabel.Size = new System.Drawing.Size(24, 32);
			xpLabel.TabIndex = 13;
			xpLabel.Text = "%";
			xpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			xpLabel.Name = "xpLabel";
			// 
			// yLabel
			// 
			yLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top));
			yLabel.Location = new System.Drawing.Point(8, 64);
			yLabel.Size = new System.Drawing.Size(24, 32);
			yLabel.TabIndex = 6;
			yLabel.Text = "Y:";
			yLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			yLabel.Name = "yLabel";
			// 
			// yTracker
			// 
			yTracker.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top));
			yTracker.AutoSize = false;
			yTracker.Location = new System.Drawing.Point(48, 64);
			yTracker.Size = new System.Drawing.Size(168, 32);
			yTracker.TabIndex = 7;
			yTracker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			yTracker.Name = "yTracker";
			yTracker.ValueChanged += new System.EventHandler(this.OnYTrackerChanged);
			InitTracker(yTracker);
			// 
			// yBox
			// 
			yBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			yBox.Location = new System.Drawing.Point(224, 72);
			yBox.Size = new System.Drawing.Size(40, 20);
			yBox.TabIndex = 8;
			yBox.Text = "0";
			yBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			yBox.Name = "yBox";
			yBox.TextChanged += new System.EventHandler(this.OnYBoxTextChanged);
			// 
			// ypLabel
			// 
			ypLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			ypLabel.Location = new System.Drawing.Point(264, 64);
			ypLabel.Size = new System.Drawing.Size(24, 32);
			ypLabel.TabIndex = 14;
			ypLabel.Text = "%";
			ypLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			ypLabel.Name = "ypLabel";
			// 
			// zLabel
			// 
			zLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top));
			zLabel.Location = new System.Drawing.Point(8, 112);
			zLabel.Size = new System.Drawing.Size(24, 32);
			zLabel.TabIndex = 9;
			zLabel.Text = "Z:";
			zLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			zLabel.Name = "zLabel";
			// 
			// zTracker
			// 
			zTracker.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top));
			zTracker.AutoSize = false;
			zTracker.Location = new System.Drawing.Point(48, 112);
			zTracker.Size = new System.Drawing.Size(168, 32);
			zTracker.TabIndex = 10;
			zTracker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			zTracker.Name = "zTracker";
			zTracker.ValueChanged += new System.EventHandler(this.OnZTrackerChanged);
			InitTracker(zTracker);
			// 
			// zBox
			// 
			zBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			zBox.Location = new System.Drawing.Point(224, 120);
			zBox.Size = new System.Drawing.Size(40, 20);
			zBox.TabIndex = 11;
			zBox.Text = "0";
			zBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			zBox.Name = "zBox";
			zBox.TextChanged += new System.EventHandler(this.OnZBoxTextChanged);
			// 
			// zpLabel
			// 
			zpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			zpLabel.Location = new System.Drawing.Point(264, 112);
			zpLabel.Size = new System.Drawing.Size(24, 32);
			zpLabel.TabIndex = 15;
			zpLabel.Text = "%";
			zpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			zpLabel.Name = "zpLabel";
			// 
			// cylGroup
			// 
			cylGroup.Controls.Add(axisCombo);
			cylGroup.Controls.Add(rLabel);
			cylGroup.Controls.Add(rTracker);
			cylGroup.Controls.Add(rBox);
			cylGroup.Controls.Add(rpLabel);
			cylGroup.Controls.Add(hLabel);
			cylGroup.Controls.Add(hTracker);
			cylGroup.Controls.Add(hBox);
			cylGroup.Controls.Add(hpLabel);
			cylGroup.Controls.Add(axisLabel);
			cylGroup.Location = new System.Drawing.Point(8, 8);
			cylGroup.Size = new System.Drawing.Size(296, 157);
			cylGroup.TabIndex = 12;
			cylGroup.TabStop = false;
			cylGroup.Text = "Cylinder:";
			cylGroup.Visible = false;
			cylGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			cylGroup.Name = "cylGroup";
			// 
			// axisLabel
			// 
			axisLabel.Location = new System.Drawing.Point(8, 24);
			axisLabel.Size = new System.Drawing.Size(40, 32);
			axisLabel.TabIndex = 13;
			axisLabel.Text = "Axis:";
			axisLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			axisLabel.Name = "axisLabel";
			// 
			// axisCombo
			// 
			string[] items = { "Auto", "X", "Y", "Z" };
			axisCombo.Items.AddRange(items);
			axisCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
			axisCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			axisCombo.Location = new System.Drawing.Point(56, 32);
			axisCombo.Size = new System.Drawing.Size(96, 21);
			axisCombo.TabIndex = 14;
			// The default index is set before the handler is attached, so construction does not
			// run OnAxisChanged.
			axisCombo.SelectedIndex = 0;
			axisCombo.SelectedIndexChanged += new System.EventHandler(this.OnAxisChanged);
			axisCombo.Name = "axisCombo";
			// 
			// hLabel
			// 
			hLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
			hLabel.Location = new System.Drawing.Point(8, 64);
			hLabel.Name = "hLabel";
			hLabel.Size = new System.Drawing.Size(48, 32);
			hLabel.TabIndex = 15;
			hLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			hLabel.Text = "Height:";
			// 
			// hTracker
			// 
			hTracker.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top));
			hTracker.AutoSize = false;
			hTracker.Location = new System.Drawing.Point(48, 64);
			hTracker.Size = new System.Drawing.Size(168, 32);
			hTracker.TabIndex = 16;
			hTracker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			hTracker.Name = "hTracker";
			hTracker.ValueChanged += new System.EventHandler(this.OnHTrackerChanged);
			InitTracker(hTracker);
			// 
			// hBox
			// 
			hBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			hBox.Location = new System.Drawing.Point(224, 72);
			hBox.Size = new System.Drawing.Size(40, 20);
			hBox.TabIndex = 17;
			hBox.Text = "0";
			hBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			hBox.Name = "hBox";
			hBox.TextChanged += new System.EventHandler(this.OnHBoxTextChanged);
			// 
			// hpLabel
			// 
			hpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			hpLabel.Location = new System.Drawing.Point(264, 64);
			hpLabel.Size = new System.Drawing.Size(24, 32);
			hpLabel.TabIndex = 13;
			hpLabel.Text = "%";
			hpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			hpLabel.Name = "hpLabel";
			// 
			// rLabel
			// 
			rLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
			rLabel.Location = new System.Drawing.Point(8, 112);
			rLabel.Size = new System.Drawing.Size(48, 32);
			rLabel.TabIndex = 18;
			rLabel.Text = "Radius:";
			rLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			rLabel.Name = "rLabel";
			// 
			// rTracker
			// 
			rTracker.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top));
			rTracker.AutoSize = false;
			rTracker.Location = new System.Drawing.Point(48, 112);
			rTracker.Size = new System.Drawing.Size(168, 32);
			rTracker.TabIndex = 19;
			rTracker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			rTracker.Name = "rTracker";
			rTracker.ValueChanged += new System.EventHandler(this.OnRTrackerChanged);
			InitTracker(rTracker);
			// 
			// rBox
			// 
			rBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			rBox.Location = new System.Drawing.Point(224, 120);
			rBox.Size = new System.Drawing.Size(40, 20);
			rBox.TabIndex = 20;
			rBox.Text = "0";
			rBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			rBox.Name = "rBox";
			rBox.TextChanged += new System.EventHandler(this.OnRBoxTextChanged);
			// 
			// rpLabel
			// 
			rpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			rpLabel.Location = new System.Drawing.Point(264, 112);
			rpLabel.Size = new System.Drawing.Size(24, 32);
			rpLabel.TabIndex = 14;
			rpLabel.Text = "%";
			rpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			rpLabel.Name = "rpLabel";
			// 
			// emptyGroup
			// 
			emptyGroup.Controls.Add(emptyLabel);
			emptyGroup.Location = new System.Drawing.Point(336, 24);
			emptyGroup.Size = new System.Drawing.Size(296, 157);
			emptyGroup.TabIndex = 21;
			emptyGroup.TabStop = false;
			emptyGroup.Text = "None";
			// Unlike the other two groups, this one is left visible, so a new panel shows the
			// placeholder until Init picks the real type.
			emptyGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			emptyGroup.Name = "emptyGroup";
			// 
			// emptyLabel
			// 
			emptyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			emptyLabel.Location = new System.Drawing.Point(3, 16);
			emptyLabel.Size = new System.Drawing.Size(290, 138);
			emptyLabel.TabIndex = 22;
			emptyLabel.Text = "Select the Boundary Type.";
			emptyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			emptyLabel.Name = "emptyLabel";

			// 
			// botPanel
			// 
			botPanel.Controls.Add(reset);
			botPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			botPanel.Size = new System.Drawing.Size(290, 40);
			botPanel.Name = "botPanel";
			botPanel.TabIndex = 30;
			// 
			// reset
			// 
			reset.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			reset.Location = new Point(224,8);
			reset.Size = new Size(56,24);
			reset.TabIndex = 30;
			reset.Text = "Reset";
			reset.Name = "reset";
			reset.Click += new System.EventHandler(this.OnClickReset);
			
			// 
			// OcBoundaryPanel
			// 
			this.Controls.Add(midPanel);
			this.Controls.Add(botPanel);
			this.Controls.Add(topPnl);
			this.Controls.Add(typeGroup);
			this.AutoScroll = true;
			// Once the panel is smaller than this, scroll bars appear so the sliders stay
			// reachable.
			this.AutoScrollMinSize = new System.Drawing.Size(256, 220);
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DockPadding.All = 8;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ocBoundardyPanel";
			this.Size = new System.Drawing.Size(312, 229);
			// Resumes in the reverse sense of the Suspend/BeginInit calls above; layout is not
			// forced here, and the final ResumeLayout(false) on the panel itself leaves the first
			// layout to the next normal pass.
			typeGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(zTracker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(yTracker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xTracker)).EndInit();
			boxGroup.ResumeLayout(false);
			midPanel.ResumeLayout(false);
			cylGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(rTracker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(hTracker)).EndInit();
            emptyGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		///////////////////////////////////////////////////////////////////////
		// 	public methods
		///////////////////////////////////////////////////////////////////////
		public void Init(GQViewBox view)
		{	GViewer		vwr=null;
			// The view is stored before the sliders are set, so each SetTrackerValue that changes
			// a slider fires its handler and writes the rounded fraction back to BndData, for
			// example 0.374 comes back as 0.37. If the slider's position does not change, no
			// ValueChanged event fires and nothing is written back.
			_view = view;
			if(_view != null)
			{
				vwr = _view.Viewer;
				// The slider handlers also rebuild the active shape through AddBndBox or AddBndCyl
				// when the viewer's bound type matches, so loading a box boundary can rebuild it
				// up to three times.
				SetTrackerValue(xTracker,vwr.BndData.BXt);
				SetTrackerValue(yTracker,vwr.BndData.BYt);
				SetTrackerValue(zTracker,vwr.BndData.BZt);
				SetTrackerValue(rTracker,vwr.BndData.BRadius);
				SetTrackerValue(hTracker,vwr.BndData.BHeight);
				// The guard keeps OnTypeChanged from calling RemoveBnd/AddBndBox/AddBndCyl while
				// the radio buttons are only being made to mirror vwr.BndType.
				_typeChanged = true;
				rbNone.Checked = (vwr.BndType == 0);
				rbBox.Checked  = (vwr.BndType == 1);
				rbCyl.Checked  = (vwr.BndType == 2);
				_typeChanged = false;
				// Visibility is set here directly because the guarded OnTypeChanged skips its own
				// visibility update. Any BndType other than 1 or 2 leaves all radios unchecked and
				// shows the placeholder.
				emptyGroup.Visible = !rbBox.Checked && !rbCyl.Checked;
				boxGroup.Visible   = rbBox.Checked;
				cylGroup.Visible   = rbCyl.Checked;
				_axisChanged = true;
				// BCylAxis 1..4 maps back to items Auto..Z. A value of 0 gives index -1, which
				// clears the selection; any other value outside 1..4 makes ComboBox throw.
				axisCombo.SelectedIndex = vwr.BndData.BCylAxis-1;
				_axisChanged = false;
			}
		}
		public void SetVisible(bool v)
		{
			Visible = v;
		}
		///////////////////////////////////////////////////////////////////////
		// 	private methods 
		///////////////////////////////////////////////////////////////////////
		private void OnTypeChanged(object sender,EventArgs e)
		{ 	int		idx;
			GViewer	viewer=null;
			if(!_typeChanged)
			{	_typeChanged = true;
				// Cylinder takes precedence over Box, and Box over None. When all are unchecked
				// the index is 0, which removes the boundary. Unchecking one button and checking
				// another each raise CheckedChanged, so this runs once for each event, using
				// whatever combination is checked at that moment.
				idx = rbCyl.Checked ? 2 : (rbBox.Checked ? 1 : 0);
				emptyGroup.Visible    = (idx == 0);
				boxGroup.Visible  = (idx == 1);
				cylGroup.Visible  = (idx == 2);
				// Without a view only the visible group changes; with one, the viewer's boundary
				// is removed or replaced to match the selection.
				if(_view != null)
				{
					viewer = _view.Viewer;
					switch(idx)
					{
						case  0: viewer.RemoveBnd();   break;
						case  1: viewer.AddBndBox();  break;
						case  2: viewer.AddBndCyl();   break;
					}
				}	
				_typeChanged = false;
			}
		}
		private void OnXTrackerChanged(object sender,EventArgs e)
		{	GViewer	vwr=null;
			// The text box is updated first, then the fraction is stored. The box is only rebuilt
			// when the viewer's current bound type is 1, so sliders of the hidden shape just
			// record their values.
			OnTrackerChanged(xTracker,xBox);
			if(_view != null)
			{	vwr = _view.Viewer;
				vwr.BndData.BXt = GetTrackerValue(xTracker);
				// X, Y and Z all rebuild the box, while radius, height and axis rebuild the
				// cylinder only when the bound type is 2.
				if(vwr.GetBoundType()==1)vwr.AddBndBox();
			}
		}
		private void OnYTrackerChanged(object sender,EventArgs e)
		{	GViewer	vwr=null;
			OnTrackerChanged(yTracker,yBox);
			if(_view != null)
			{	vwr = _view.Viewer;
				vwr.BndData.BYt = GetTrackerValue(yTracker);
				if(vwr.GetBoundType()==1)vwr.AddBndBox();
			}
		}
		private void OnZTrackerChanged(object sender,EventArgs e)
		{	GViewer	vwr=null;
			OnTrackerChanged(zTracker,zBox);
			if(_view != null)
			{	vwr = _view.Viewer;
				vwr.BndData.BZt = GetTrackerValue(zTracker);
				if(vwr.GetBoundType()==1)vwr.AddBndBox();
			}
		}
		private void OnHTrackerChanged(object sender,EventArgs e)
		{	GViewer	vwr=null;
			OnTrackerChanged(hTracker,hBox);
			if(_view != null)
			{	vwr = _view.Viewer;
				vwr.BndData.BHeight = GetTrackerValue(hTracker);
				if(vwr.GetBoundType()==2)vwr.AddBndCyl();
			}
		}
		private void OnRTrackerChanged(object sender,EventArgs e)
		{	GViewer	vwr=null;
			OnTrackerChanged(rTracker,rBox);
			if(_view != null)
			{	vwr = _view.Viewer;
				vwr.BndData.BRadius = GetTrackerValue(rTracker);
				if(vwr.GetBoundType()==2)vwr.AddBndCyl();
			}
		}
		/// <summary>
		/// Shows the slider position as a percent, position 37 becoming "74". When the slider moved
		/// because the user typed into the box, the flag is already set by OnTextBoxChanged, so the
		/// typed text is left as is rather than rewritten.
		/// </summary>
		private void OnTrackerChanged(TrackBar tracker,TextBox box)
		{	int		val;
			if(!_trackerChanged)
			{	_trackerChanged = true;
				// Doubling undoes the halving in ParseTextBox, so whole even percents round-trip
				// exactly.
				val = tracker.Value*2;
				box.Text = val.ToString();
				_trackerChanged = false;
			}
		}
		private void OnXBoxTextChanged(object sender, EventArgs e)
		{
			OnTextBoxChanged(xBox,xTracker);
		}
		private void OnYBoxTextChanged(object sender, EventArgs e)
		{
			OnTextBoxChanged(yBox,yTracker);
		}
		private void OnZBoxTextChanged(object sender, EventArgs e)
		{
			OnTextBoxChanged(zBox,zTracker);
		}
		private void OnRBoxTextChanged(object sender, EventArgs e)
		{
			OnTextBoxChanged(rBox,rTracker);
		}
		private void OnHBoxTextChanged(object sender, EventArgs e)
		{
			OnTextBoxChanged(hBox,hTracker);
		}
		/// <summary>
		/// Setting tracker.Value here raises the slider's ValueChanged, so typed input still
		/// reaches BndData and rebuilds the shape through the slider handler. Only the text
		/// write-back is suppressed, by the flag.
		/// </summary>
		private void OnTextBoxChanged(TextBox box,TrackBar tracker)
		{	int		val;
			if(!_trackerChanged)
			{	_trackerChanged = true;
				val = ParseTextBox(box);
				// Invalid text returns int.MinValue and is ignored, so the slider keeps its last
				// valid position while the box shows red.
				if(val >= 0)tracker.Value = val;
				_trackerChanged = false;
			}
		}
		private void OnAxisChanged(object sender, EventArgs e)
		{	GViewer	vwr=null;
			// Without a view the selection is not stored anywhere; it is simply overwritten by the
			// next Init.
			if(!_axisChanged && _view != null)
			{	_axisChanged = true;
				vwr = _view.Viewer;
				// Index 0..3 (Auto, X, Y, Z) is stored as 1..4, the same offset that Init
				// reverses.
				vwr.BndData.BCylAxis = axisCombo.SelectedIndex+1;
				if(vwr.GetBoundType()==2)vwr.AddBndCyl();
				_axisChanged = false;
			}
		}
		private void OnClickReset(Object sender,EventArgs e)
		{	
			// Each assignment that changes a slider goes through its ValueChanged handler, so
			// boxes show "100", BndData gets 0.5 for every dimension, and the active shape is
			// rebuilt once for each changed dimension. The cylinder axis is not reset.
			xTracker.Value = 50;
			yTracker.Value = 50;
			zTracker.Value = 50;
			rTracker.Value = 50;
			hTracker.Value = 50;
		}

    }
}
