/*
 * Provides the Boundaries dialog panel, which sets the boundary of a GVBBoundaries worker to none,
 * a box or a cylinder, and GVBWorker, a base class for view-box tools. Init copies the worker's
 * BoundData fractions onto trackers with a 0..200 range and checks the matching type button. After
 * that, each tracker or text-box edit is copied into its partner control and written back as a
 * 0..1 fraction. The boundary is rebuilt when the edited shape is the active type. Three bool
 * flags break the event loops between paired controls and stop programmatic type and axis changes
 * from reaching the worker. GVBWorker holds one view box and supplies default handlers that return
 * false, plus accessors that lead from the view box to the viewer, the selected document and its
 * table, returning null when the view box or document is absent.
 */
namespace GCad
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using GSys;
    using CyveRio;
    using RectF = System.Drawing.RectangleF;
    using ActionId = GSys.ActionId;
    using Ac = System.Windows.Forms.AnchorStyles;

    /// <summary>
    /// The control tree is built in code in the constructor. Until Init supplies a GVBBoundaries
    /// worker, the handlers only update the controls, because each one checks _worker for null
    /// before touching boundary data.
    /// </summary>
    public class OcBoundaryPanel : OcDialogPanel
    {
        /// <summary>
        /// Every tracker shares this 0..200 range, so a position of 100 maps to the fraction 0.5 in
        /// GetTrackerValue. Ticks every 10 give 21 marks; keyboard steps move by 5 and page steps
        /// by 20.
        /// </summary>
        private static void InitTracker(TrackBar tracker)
        {
            tracker.Minimum = 0;
            tracker.Maximum = 200;
            tracker.SmallChange = 5;
            tracker.LargeChange = 20;
            tracker.TickFrequency = 10;
        }

        /// <summary>
        /// The three buttons sit in one group box, so checking one unchecks the others.
        /// WhenTypeChanged reads all three together rather than trusting the sender.
        /// </summary>
        private RadioButton rbNone;
        private RadioButton rbBox;
        private RadioButton rbCyl;

        /// <summary>
        /// boxGroup, cylGroup and emptyGroup all dock Fill inside midPanel and overlap. Init and
        /// WhenTypeChanged show one of them and hide the other two.
        /// </summary>
        private GroupBox boxGroup;

        /// <summary>
        /// Each tracker is paired with the text box of the same letter. WhenTrackerChanged and
        /// WhenTextBoxChanged keep the pair equal, with the box showing the raw 0..200 position.
        /// </summary>
        private TrackBar xTracker;
        private TrackBar yTracker;
        private TrackBar zTracker;

        private TextBox xBox;
        private TextBox yBox;
        private TextBox zBox;

        private GroupBox cylGroup;

        /// <summary>
        /// The item index is BCylAxis minus one: Auto is index 0 and BCylAxis 1, and Z is index 3
        /// and BCylAxis 4.
        /// </summary>
        private ComboBox axisCombo;
        private TrackBar rTracker;
        private TrackBar hTracker;

        private TextBox rBox;
        private TextBox hBox;
        private GroupBox emptyGroup;

        /// <summary>
        /// The guard flags start false, so the first user edits are processed normally. Init raises
        /// them around its own programmatic changes.
        /// </summary>
        public OcBoundaryPanel()
            : base()
        {
            this._trackerChanged = false;
            this._typeChanged = false;
            this._axisChanged = false;

            GroupBox typeGroup = new GroupBox();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.rbBox = new System.Windows.Forms.RadioButton();
            this.rbCyl = new System.Windows.Forms.RadioButton();

            Panel gapPanel = new System.Windows.Forms.Panel();
            Panel midPanel = new System.Windows.Forms.Panel();
            Panel botPanel = new System.Windows.Forms.Panel();

            this.boxGroup = new System.Windows.Forms.GroupBox();

            Label xLabel = new System.Windows.Forms.Label();
            this.xTracker = new System.Windows.Forms.TrackBar();
            this.xBox = new System.Windows.Forms.TextBox();
            Label Label1 = new System.Windows.Forms.Label();

            Label yLabel = new System.Windows.Forms.Label();
            this.yTracker = new System.Windows.Forms.TrackBar();
            this.yBox = new System.Windows.Forms.TextBox();
            Label Label2 = new System.Windows.Forms.Label();

            Label zLabel = new System.Windows.Forms.Label();
            this.zTracker = new System.Windows.Forms.TrackBar();
            this.zBox = new System.Windows.Forms.TextBox();
            Label Label3 = new System.Windows.Forms.Label();

            this.cylGroup = new GroupBox();

            Label axisLabel = new System.Windows.Forms.Label();
            this.axisCombo = new System.Windows.Forms.ComboBox();

            Label hLabel = new System.Windows.Forms.Label();
            this.hTracker = new System.Windows.Forms.TrackBar();
            this.hBox = new System.Windows.Forms.TextBox();
            Label Label4 = new System.Windows.Forms.Label();

            Label rLabel = new System.Windows.Forms.Label();
            this.rTracker = new System.Windows.Forms.TrackBar();
            this.rBox = new System.Windows.Forms.TextBox();
            Label Label5 = new System.Windows.Forms.Label();
            this.emptyGroup = new GroupBox();

            Label emptyLabel = new System.Windows.Forms.Label();
            GSys.GStdButton reset = new GSys.GStdButton();

            // Layout is suspended on every container while dozens of properties are set, and
            // resumed near the end, so docking is computed once.
            typeGroup.SuspendLayout();
            this.boxGroup.SuspendLayout();
            midPanel.SuspendLayout();
            this.cylGroup.SuspendLayout();
            this.emptyGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zTracker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yTracker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xTracker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTracker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hTracker)).BeginInit();
            SuspendLayout();
            //
            // typeGroup
            //
            typeGroup.Controls.Add(this.rbNone);
            typeGroup.Controls.Add(this.rbBox);
            typeGroup.Controls.Add(this.rbCyl);

            // Docked Top with gapPanel below it, so the type buttons stay above the shape-specific
            // group.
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
            this.rbNone.Text = "None";
            this.rbNone.Location = new System.Drawing.Point(8, 16);
            this.rbNone.Size = new System.Drawing.Size(72, 24);
            // All three buttons share one handler, which works out the type from their combined
            // state. It does not matter which button raised the event.
            this.rbNone.CheckedChanged += new System.EventHandler(this.WhenTypeChanged);
            this.rbNone.TabIndex = 1;
            this.rbNone.Name = "rbNone";

            //
            // rbBox
            //
            this.rbBox.Text = "Box";
            this.rbBox.Location = new System.Drawing.Point(80, 16);
            this.rbBox.Size = new System.Drawing.Size(72, 24);
            this.rbBox.CheckedChanged += new System.EventHandler(this.WhenTypeChanged);
            this.rbBox.TabIndex = 2;
            this.rbBox.Name = "rbBox";

            //
            // rbCyl
            //
            this.rbCyl.Text = "Cylinder";
            this.rbCyl.Location = new System.Drawing.Point(156, 16);
            this.rbCyl.Size = new System.Drawing.Size(72, 24);
            this.rbCyl.CheckedChanged += new System.EventHandler(this.WhenTypeChanged);
            this.rbCyl.TabIndex = 3;
            this.rbCyl.Name = "rbCyl";

            //
            // gapPanel
            //
            gapPanel.Dock = System.Windows.Forms.DockStyle.Top;
            gapPanel.Location = new System.Drawing.Point(8, 56);
            gapPanel.Size = new System.Drawing.Size(296, 8);
            gapPanel.TabIndex = 0;

            // 
            // midPanel
            // 
            midPanel.Controls.Add(this.emptyGroup);
            midPanel.Controls.Add(this.cylGroup);
            midPanel.Controls.Add(this.boxGroup);

            midPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            midPanel.Location = new System.Drawing.Point(8, 64);
            midPanel.Name = "midPanel";
            midPanel.Size = new System.Drawing.Size(296, 157);
            midPanel.TabIndex = 0;

            // 
            // boxGroup
            // 
            this.boxGroup.Controls.Add(xLabel);
            this.boxGroup.Controls.Add(this.xTracker);
            this.boxGroup.Controls.Add(this.xBox);
            this.boxGroup.Controls.Add(Label1);
            this.boxGroup.Controls.Add(yLabel);
            this.boxGroup.Controls.Add(this.yTracker);
            this.boxGroup.Controls.Add(this.yBox);
            this.boxGroup.Controls.Add(Label2);
            this.boxGroup.Controls.Add(zLabel);
            this.boxGroup.Controls.Add(this.zTracker);
            this.boxGroup.Controls.Add(this.zBox);
            this.boxGroup.Controls.Add(Label3);

            this.boxGroup.Location = new System.Drawing.Point(24, 192);
            this.boxGroup.Name = "boxGroup";
            this.boxGroup.Size = new System.Drawing.Size(296, 157);
            this.boxGroup.TabIndex = 12;
            this.boxGroup.TabStop = false;
            this.boxGroup.Text = "Box:";
            // Hidden at start; only emptyGroup is visible until a type is chosen.
            this.boxGroup.Visible = false;
            this.boxGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            // InitGroup places one label, tracker, box and "%" row at the given y. The box group
            // uses rows 16, 64 and 112; the cylinder group reuses 64 and 112 below its axis row.
            this.InitGroup(xLabel, this.xTracker, this.xBox, Label1, 16);
            xLabel.TabIndex = 3;
            xLabel.Text = "X:";
            xLabel.Name = "xLabel";

            this.xTracker.TabIndex = 4;
            // Tracker ValueChanged and box TextChanged feed each other. The shared _trackerChanged
            // flag stops them from looping.
            this.xTracker.ValueChanged += new System.EventHandler(this.WhenXTrackerChanged);

            this.xBox.TabIndex = 5;
            this.xBox.TextChanged += new System.EventHandler(this.WhenXBoxTextChanged);

            Label1.TabIndex = 13;

            this.InitGroup(yLabel, this.yTracker, this.yBox, Label2, 64);
            yLabel.TabIndex = 6;
            yLabel.Text = "Y:";
            yLabel.Name = "yLabel";

            this.yTracker.TabIndex = 7;
            this.yTracker.ValueChanged += new System.EventHandler(this.WhenYTrackerChanged);

            this.yBox.TabIndex = 8;
            this.yBox.TextChanged += new System.EventHandler(this.WhenYBoxTextChanged);

            Label2.TabIndex = 14;

            this.InitGroup(zLabel, this.zTracker, this.zBox, Label3, 112);
            zLabel.TabIndex = 9;
            zLabel.Text = "Z:";
            zLabel.Name = "zLabel";

            this.zTracker.TabIndex = 10;
            this.zTracker.ValueChanged += new System.EventHandler(this.WhenZTrackerChanged);

            this.zBox.TabIndex = 11;
            this.zBox.TextChanged += new System.EventHandler(this.WhenZBoxTextChanged);

            Label3.TabIndex = 15;

            // 
            // cylGroup
            // 
            this.cylGroup.Controls.Add(this.axisCombo);
            this.cylGroup.Controls.Add(rLabel);
            this.cylGroup.Controls.Add(this.rTracker);
            this.cylGroup.Controls.Add(this.rBox);
            this.cylGroup.Controls.Add(Label5);
            this.cylGroup.Controls.Add(hLabel);
            this.cylGroup.Controls.Add(this.hTracker);
            this.cylGroup.Controls.Add(this.hBox);
            this.cylGroup.Controls.Add(Label4);
            this.cylGroup.Controls.Add(axisLabel);

            this.cylGroup.Location = new System.Drawing.Point(8, 8);
            this.cylGroup.Size = new System.Drawing.Size(296, 157);
            this.cylGroup.TabIndex = 12;
            this.cylGroup.TabStop = false;
            this.cylGroup.Text = "Cylinder:";
            this.cylGroup.Visible = false;
            this.cylGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cylGroup.Name = "cylGroup";

            axisLabel.Location = new System.Drawing.Point(8, 24);
            axisLabel.Size = new System.Drawing.Size(40, 32);
            axisLabel.TabIndex = 13;
            axisLabel.Text = "Axis:";
            axisLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            axisLabel.Name = "axisLabel";

            // Item order must stay Auto, X, Y, Z, because Init and WhenAxisChanged convert between
            // index and BCylAxis by subtracting or adding one.
            this.axisCombo.Items.AddRange(new
System.Object[] {
                "Auto",
                "X",
                "Y",
                "Z"});
            this.axisCombo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.axisCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.axisCombo.Location = new System.Drawing.Point(56, 32);
            this.axisCombo.Size = new System.Drawing.Size(96, 21);
            this.axisCombo.TabIndex = 14;
            // Index 0 is selected before the handler is attached on the next line, so this
            // assignment writes nothing to a worker.
            this.axisCombo.SelectedIndex = 0;
            this.axisCombo.SelectedIndexChanged += new System.EventHandler(this.WhenAxisChanged);
            this.axisCombo.Name = "axisCombo";

            this.InitGroup(hLabel, this.hTracker, this.hBox, Label4, 64);
            hLabel.TabIndex = 15;
            hLabel.Name = "hLabel";
            hLabel.Text = "Height:";

            this.hTracker.TabIndex = 16;
            this.hTracker.ValueChanged += new System.EventHandler(this.WhenHTrackerChanged);

            this.hBox.TabIndex = 17;
            this.hBox.TextChanged += new System.EventHandler(this.WhenHBoxTextChanged);

            Label4.TabIndex = 13;

            this.InitGroup(rLabel, this.rTracker, this.rBox, Label5, 112);
            rLabel.TabIndex = 18;
            rLabel.Text = "Radius:";
            rLabel.Name = "Label^";

            this.rTracker.TabIndex = 19;
            this.rTracker.ValueChanged += new System.EventHandler(this.WhenRTrackerChanged);

            this.rBox.TabIndex = 20;
            this.rBox.TextChanged += new System.EventHandler(this.WhenRBoxTextChanged);

            Label5.TabIndex = 14;

            // 
            // emptyGroup
            // 
            this.emptyGroup.Controls.Add(emptyLabel);
            // Not hidden, unlike the other two groups, so "Select the Boundary Type." shows before
            // Init picks a type.
            this.emptyGroup.Location = new System.Drawing.Point(336, 24);
            this.emptyGroup.Size = new System.Drawing.Size(296, 157);
            this.emptyGroup.TabIndex = 21;
            this.emptyGroup.TabStop = false;
            this.emptyGroup.Text = "None";
            this.emptyGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emptyGroup.Name = "emptyGroup";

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
            // Docked Bottom, with the Reset button anchored right so it follows the panel edge
            // when resized.
            botPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            botPanel.Size = new System.Drawing.Size(290, 40);
            botPanel.Name = "botPanel";
            botPanel.TabIndex = 30;

            //
            // reset
            //
            reset.Anchor = System.Windows.Forms.AnchorStyles.Top | Ac.Right;
            reset.Location = new System.Drawing.Point(208, 8);
            reset.Size = new System.Drawing.Size(72, 24);
            reset.TabIndex = 30;
            reset.Text = "Reset";
            reset.Name = "reset";
            reset.Click += new System.EventHandler(this.WhenClickReset);

            // WinForms docks children from the last added to the first. typeGroup therefore takes
            // the top, gapPanel sits under it, botPanel takes the bottom, and midPanel fills what
            // remains.
            this.Controls.Add(midPanel);
            this.Controls.Add(botPanel);
            this.Controls.Add(gapPanel);
            this.Controls.Add(typeGroup);
            // Below 256x220 scroll bars appear instead of the rows being squeezed.
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(256, 220);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DockPadding.All = 8;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BoundaryPanel";
            this.Size = new System.Drawing.Size(312, 229);

            typeGroup.ResumeLayout(false);
            this.boxGroup.ResumeLayout(false);
            midPanel.ResumeLayout(false);
            this.cylGroup.ResumeLayout(false);
            this.emptyGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zTracker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yTracker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zTracker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTracker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hTracker)).EndInit();
            this.ResumeLayout(false);

            this.Title = "Boundaries";
            GDialogXmlFormat.RestoreLanguage(this);
        }

        /// <summary>
        /// A worker of any other type leaves _worker null, so later edits change only the controls.
        /// </summary>
        public override void Init(GQViewBox view, GVBWorker state)
        {
            GVBBoundaries worker = state as GVBBoundaries;
            // _worker is set before the trackers are moved. Any position change raised by
            // SetTrackerValue runs the tracker handlers, which write the rounded fraction back
            // into BoundData and may rebuild a box or cylinder.
            this._worker = worker;
            if (worker != null)
            {
                //bounds
                SetTrackerValue(xTracker, worker.BoundData.BXt);
                SetTrackerValue(yTracker, this._worker.BoundData.BYt);
                SetTrackerValue(zTracker, this._worker.BoundData.BZt);
                SetTrackerValue(rTracker, this._worker.BoundData.BRadius);
                SetTrackerValue(hTracker, this._worker.BoundData.BHeight);

                // Setting Checked below raises CheckedChanged. The raised flag makes
                // WhenTypeChanged ignore it, so loading the panel does not call RemoveBnd or
                // AddBnd on the worker.
                this._typeChanged = true;
                int boundType = (int)this._worker.BoundType;
                // An out-of-range value such as 5 is displayed as None; the worker's own BoundType
                // is not changed here.
                if ((boundType < 0) || (boundType > 2))
                {
                    boundType = 0;
                }
                this.rbNone.Checked = (boundType == 0);
                this.rbBox.Checked = (boundType == 1);
                this.rbCyl.Checked = (boundType == 2);

                // Visibility is set explicitly because WhenTypeChanged is suppressed and would
                // otherwise not switch the groups.
                emptyGroup.Visible = (boundType == 0);
                boxGroup.Visible = (boundType == 1);
                cylGroup.Visible = (boundType == 2);
                this._typeChanged = false;

                //cyl
                this._axisChanged = true;
                // BCylAxis 3 gives index 2 (Y). BCylAxis 0 or 1 both end up at index 0 (Auto)
                // after the Max below. The raised _axisChanged flag keeps WhenAxisChanged from
                // writing the value back.
                int axis = worker.BoundData.BCylAxis - 1;
                axisCombo.SelectedIndex = Math.Max(axis, 0);
                this._axisChanged = false;
            }
        }

        /// <summary>
        /// Only toggles this panel's Visible; the worker and its boundary are left as they are.
        /// </summary>
        public override void SetVisible(bool v)
        {
            this.Visible = v;
        }

        #region ui

        /// <summary>
        /// Lays out one row at vertical position row. The label is at x 8, the tracker from x 56,
        /// the text box at x 232 offset 8 pixels down to centre it on the 32-pixel tracker, and the
        /// "%" label at x 276.
        /// </summary>
        private void InitGroup(Label label, TrackBar tracker, TextBox box, Label pLabel, int row)
        {
            label.Location = new System.Drawing.Point(8, row);
            label.Size = new System.Drawing.Size(48, 32);
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // Anchored left and right, so only the tracker stretches when the panel widens; the
            // box and "%" label stay pinned to the right edge.
            tracker.Anchor = System.Windows.Forms.AnchorStyles.Top | Ac.Left | Ac.Right;
            tracker.AutoSize = false;
            tracker.Location = new System.Drawing.Point(56, row);
            tracker.Size = new System.Drawing.Size(168, 32);
            tracker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            InitTracker(tracker);

            box.Anchor = System.Windows.Forms.AnchorStyles.Top | Ac.Right;
            box.Location = new System.Drawing.Point(232, row + 8);
            box.Size = new System.Drawing.Size(40, 20);
            box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // "0" matches the tracker's starting position of 0 until Init or a tracker event
            // rewrites it.
            box.Text = "0";
            box.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            pLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | Ac.Right;
            pLabel.Location = new System.Drawing.Point(276, row);
            pLabel.Size = new System.Drawing.Size(18, 32);
            pLabel.Text = "%";
            pLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        #endregion
        #region event

        /// <summary>
        /// Runs for every radio CheckedChanged. The _typeChanged flag makes it a no-op while Init
        /// sets the buttons and blocks re-entry while it runs.
        /// </summary>
        private void WhenTypeChanged(object sender, EventArgs e)
        {
            if (!this._typeChanged)
            {
                this._typeChanged = true;

                int activeType;
                // Cylinder is tested first, then Box, and None is the fallback. The type is
                // therefore defined even in the moment when no button is checked.
                if (this.rbCyl.Checked)
                {
                    activeType = 2;
                }
                else if (this.rbBox.Checked)
                {
                    activeType = 1;
                }
                else
                {
                    activeType = 0;
                }
                this.emptyGroup.Visible = (activeType == 0);
                this.boxGroup.Visible = (activeType == 1);
                this.cylGroup.Visible = (activeType == 2);

                GVBBoundaries worker = this._worker;
                if (worker != null)
                {
                    // The worker's boundary is replaced to match the chosen type: None removes it,
                    // and Box or Cylinder builds one from the current BoundData.
                    switch (activeType)
                    {
                        case 0:
                            worker.RemoveBnd();
                            break;

                        case 1:
                            worker.AddBndBox();
                            break;

                        case 2:
                            worker.AddBndCyl();
                            break;
                    }
                }
                this._typeChanged = false;
            }
        }

        /// <summary>
        /// After syncing the text box, the tracker position is stored as a fraction in BXt, e.g.
        /// 150 of 200 gives 0.75. The box is rebuilt only when Box is the active type; otherwise
        /// the value is kept for later.
        /// </summary>
        private void WhenXTrackerChanged(object sender, EventArgs e)
        {
            this.WhenTrackerChanged(this.xTracker, this.xBox);
            GVBBoundaries worker = this._worker;
            if (worker != null)
            {
                // This line runs even when _trackerChanged suppressed the box update. An edit
                // typed into the text box therefore still reaches the worker through the tracker's
                // ValueChanged.
                worker.BoundData.BXt = GetTrackerValue(this.xTracker);

                if (worker.BoundType == GVBBoundaries.BoundTypeID.BoundBox)
                {
                    worker.AddBndBox();
                }
            }
        }

        /// <summary>
        /// Same flow as the X handler, storing the Y fraction in BYt.
        /// </summary>
        private void WhenYTrackerChanged(object sender, EventArgs e)
        {
            this.WhenTrackerChanged(this.yTracker, this.yBox);
            GVBBoundaries worker = this._worker;
            if (worker != null)
            {
                worker.BoundData.BYt = GetTrackerValue(this.yTracker);

                if (worker.BoundType == GVBBoundaries.BoundTypeID.BoundBox)
                {
                    worker.AddBndBox();
                }
            }
        }

        /// <summary>
        /// Same flow as the X handler, storing the Z fraction in BZt.
        /// </summary>
        private void WhenZTrackerChanged(object sender, EventArgs e)
        {
            this.WhenTrackerChanged(this.zTracker, this.zBox);
            GVBBoundaries worker = this._worker;
            if (worker != null)
            {
                worker.BoundData.BZt = GetTrackerValue(this.zTracker);

                if (worker.BoundType == GVBBoundaries.BoundTypeID.BoundBox)
                {
                    worker.AddBndBox();
                }
            }
        }

        /// <summary>
        /// Cylinder counterpart of the box handlers: the fraction goes to BHeight and the cylinder
        /// is rebuilt only when it is the active type.
        /// </summary>
        private void WhenHTrackerChanged(object sender, EventArgs e)
        {
            this.WhenTrackerChanged(this.hTracker, this.hBox);
            GVBBoundaries worker = this._worker;
            if (worker != null)
            {
                worker.BoundData.BHeight = GetTrackerValue(this.hTracker);

                if (worker.BoundType == GVBBoundaries.BoundTypeID.BoundCyl)
                {
                    worker.AddBndCyl();
                }
            }
        }

        /// <summary>
        /// Stores the radius fraction in BRadius and rebuilds only an active cylinder, like the
        /// height handler.
        /// </summary>
        private void WhenRTrackerChanged(object sender, EventArgs e)
        {
            this.WhenTrackerChanged(this.rTracker, this.rBox);
            GVBBoundaries worker = this._worker;
            if (worker != null)
            {
                worker.BoundData.BRadius = GetTrackerValue(this.rTracker);

                if (worker.BoundType == GVBBoundaries.BoundTypeID.BoundCyl)
                {
                    worker.AddBndCyl();
                }
            }
        }

        /// <summary>
        /// Copies the tracker position into its text box. The flag makes the box's TextChanged
        /// return at once instead of parsing the text and setting the tracker again. The flag is
        /// also raised when the tracker change itself came from the text box, so the box text the
        /// user is typing is not rewritten.
        /// </summary>
        private void WhenTrackerChanged(TrackBar tracker, TextBox box)
        {
            if (!this._trackerChanged)
            {
                this._trackerChanged = true;
                box.Text = tracker.Value.ToString();
                this._trackerChanged = false;
            }
        }

        private void WhenXBoxTextChanged(object sender, EventArgs e)
        {
            this.WhenTextBoxChanged(this.xBox, this.xTracker);
        }

        private void WhenYBoxTextChanged(object sender, EventArgs e)
        {
            this.WhenTextBoxChanged(this.yBox, this.yTracker);
        }

        private void WhenZBoxTextChanged(object sender, EventArgs e)
        {
            this.WhenTextBoxChanged(this.zBox, this.zTracker);
        }

        private void WhenRBoxTextChanged(object sender, EventArgs e)
        {
            this.WhenTextBoxChanged(this.rBox, this.rTracker);
        }

        private void WhenHBoxTextChanged(object sender, EventArgs e)
        {
            this.WhenTextBoxChanged(this.hBox, this.hTracker);
        }

        /// <summary>
        /// Parses the box and moves the tracker. Setting tracker.Value raises ValueChanged while
        /// the flag is up, so the tracker handler leaves the box text alone but still updates
        /// BoundData.
        /// </summary>
        private void WhenTextBoxChanged(TextBox box, TrackBar tracker)
        {
            if (!this._trackerChanged)
            {
                this._trackerChanged = true;
                int v = ParseTextBox(box);
                // ParseTextBox returns int.MinValue for bad input, so a negative result leaves the
                // tracker where it was. "abc", "" and "250" all keep the previous position.
                if (v >= 0)
                {
                    tracker.Value = v;
                }
                this._trackerChanged = false;
            }
        }

        /// <summary>
        /// Ignored while Init is setting the selection and when no worker is attached.
        /// </summary>
        private void WhenAxisChanged(object sender, EventArgs e)
        {
            if (!this._axisChanged && this._worker != null)
            {
                this._axisChanged = true;
                // Selecting Z (index 3) stores BCylAxis 4. Only an active cylinder is rebuilt with
                // the new axis.
                this._worker.BoundData.BCylAxis = this.axisCombo.SelectedIndex + 1;
                if (this._worker.BoundType == GVBBoundaries.BoundTypeID.BoundCyl)
                {
                    this._worker.AddBndCyl();
                }
                this._axisChanged = false;
            }
        }

        /// <summary>
        /// Maps a position to 0..1 using the tracker's own range: with 0..200, position 50 gives
        /// 0.25 and 200 gives 1.0.
        /// </summary>
        private static double GetTrackerValue(TrackBar tracker)
        {
            int value = tracker.Value;
            int min = tracker.Minimum;
            int max = tracker.Maximum;
            return ((double)(value - min)) / (double)(max - min);
        }

        /// <summary>
        /// Inverse of GetTrackerValue with rounding to the nearest step: 0.123 becomes 24.6 + 0.5 =
        /// 25.1, truncated to 25. Results outside the range are clamped, so 1.3 gives 200 and -0.1
        /// gives 0.
        /// </summary>
        private static void SetTrackerValue(TrackBar tracker, double value)
        {
            int min = tracker.Minimum;
            int max = tracker.Maximum;
            tracker.Value = Math.Max(Math.Min((int)(((max - min) * value) + min + 0.5), max), min);
        }

        /// <summary>
        /// Accepts only whole numbers 0..200, matching the tracker range. Valid text turns the
        /// normal colour and is returned. Anything else, including text that fails to parse, turns
        /// red and returns int.MinValue, which callers treat as rejected.
        /// </summary>
        private static int ParseTextBox(TextBox box)
        {
            try
            {
                int v = int.Parse(box.Text);
                if ((v >= 0) && (v <= 200))
                {
                    box.ForeColor = System.Drawing.SystemColors.ControlText;
                    return v;
                }
            }
            catch
            {
            }

            // Reached both for parse exceptions and for numbers outside 0..200.
            box.ForeColor = System.Drawing.Color.Red;
            return int.MinValue;
        }

        /// <summary>
        /// Moves every tracker to the middle position 100, i.e. fraction 0.5. Each assignment
        /// raises ValueChanged when the value differs, so the text boxes, BoundData and the active
        /// boundary are updated through the normal handlers.
        /// </summary>
        private void WhenClickReset(object sender, EventArgs e)
        {
            this.xTracker.Value = 100;
            this.yTracker.Value = 100;
            this.zTracker.Value = 100;

            this.rTracker.Value = 100;
            this.hTracker.Value = 100;
        }

        #endregion

        #region boundaries

        /// <summary>
        /// Set only by Init; null when Init got a worker of another type, which turns every worker
        /// update into a no-op.
        /// </summary>
        private GVBBoundaries _worker;

        private GQViewBox _view;

        /// <summary>
        /// _trackerChanged breaks the tracker/text-box loop, _typeChanged guards the radio handler,
        /// and _axisChanged guards the axis combo. Each is raised before a programmatic change and
        /// lowered afterwards.
        /// </summary>
        private bool _trackerChanged;
        private bool _typeChanged;
        private bool _axisChanged;

        #endregion
    }

    #region GVWorker

    /// <summary>
    /// Marked unsafe because SelectedDoc and OriTable return raw pointers. The view box passed in
    /// is the only state held by this class.
    /// </summary>
    public unsafe class GVBWorker
    {
        protected GVBWorker(GQBaseViewBox cvb)
        {
            this._ViewBox = cvb;
        }

        /// <summary>
        /// True when t is this worker's runtime type or a base class or interface of it, so callers
        /// can test for a family of tools.
        /// </summary>
        public bool MatchType(Type t)
        {
            return t.IsAssignableFrom(this.GetType());
        }

        /// <summary>
        /// Brings the dialog page to the front when one exists, but still returns false, leaving
        /// the mouse-down unhandled for the caller.
        /// </summary>
        public virtual bool HandleMouseDown(MouseEventArgs e)
        {
            GQViewerPage page = GCadStatic.DialogPage;
            if (page != null)
            {
                page.MakeTopPage();
            }

            return false;
        }

        /// <summary>
        /// After this, IsOk returns false and ViewBox, Viewer, SelectedDoc and OriTable return
        /// null.
        /// </summary>
        public virtual void Clear()
        {
            this._ViewBox = null;
        }

        public virtual void UpdateState()
        {
        }

        /// <summary>
        /// The default input handlers return false; subclasses override the ones they act on.
        /// </summary>
        public virtual bool HandleMouseUp(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool HandleMouseMove(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool HandleMouseWheel(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool HandleDoubleClick(EventArgs e)
        {
            return false;
        }

        public virtual bool HandleKeyDown(KeyEventArgs e)
        {
            return false;
        }

        public virtual void OnActivate()
        {
        }

        /// <summary>
        /// The default allows deactivation.
        /// </summary>
        public virtual bool OnDeActivate()
        {
            return true;
        }

        /// <summary>
        /// Falls back to OnDeActivate, so subclasses that only override OnDeActivate get the same
        /// answer here.
        /// </summary>
        public virtual bool OnLastDeActivate()
        {
            return this.OnDeActivate();
        }

        /// <summary>
        /// The default (ActionCode)(-1) is returned for every action id. Tools override this to report
        /// per-action state.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ActionEnabled")]
        public virtual ActionCode this[ActionId macid]
        {
            // The IndexerName attribute publishes this indexer under the name ActionEnabled
            // instead of the default Item.
            get
            {
                return (ActionCode)(-1);
            }
        }

        /// <summary>
        /// Reports one item by default, while GetDscObj returns null for every index; subclasses
        /// that use these are expected to override both.
        /// </summary>
        public virtual uint GetDscCnt()
        {
            return 1;
        }

        public virtual Apl.GKQDBUVS GetDscObj(uint n)
        {
            return null;
        }

        public virtual void UpdateBoundData()
        {
        }

        public virtual void HandleMenuItemAction(ActionId acId)
        {
        }

        /// <summary>
        /// True only when a view box is held and it currently has a viewer.
        /// </summary>
        public virtual bool IsOk()
        {
            GQBaseViewBox cvb = this._ViewBox;
            return (cvb != null) ? (null != cvb.Viewer) : (false);
        }

        protected GQBaseViewBox ViewBox
        {
            get
            {
                return this._ViewBox;
            }
        }

        /// <summary>
        /// Returns null when Clear has dropped the view box.
        /// </summary>
        protected GViewer Viewer
        {
            get
            {
                GQBaseViewBox viewbox = this._ViewBox;
                return (viewbox == null) ? null : viewbox.Viewer;
            }
        }

        /// <summary>
        /// Returns the document pointer of the viewer's selected grouped shape. It is null when
        /// there is no view box or nothing is selected.
        /// </summary>
        protected OCAS.KOCXDEDoc* SelectedDoc
        {
            get
            {
                GPrsGroupedShape gps;
                GQBaseViewBox viewbox = this._ViewBox;
                gps = (null == viewbox) ? (null) : (viewbox.Viewer.SelectedDoc);
                OCAS.KOCXDEDoc* p = null;
                if (null != gps)
                {
                    p = gps.Doc;
                }
                return p;
            }
        }

        /// <summary>
        /// Reads the table pointer from the selected document, or null when SelectedDoc is null.
        /// </summary>
        protected OCAS.KOCOriTbl* OriTable
        {
            get
            {
                OCAS.KOCXDEDoc* document = this.SelectedDoc;
                return (document == null) ? ((OCAS.KOCOriTbl*)null) : document->m_pTable;
            }
        }

        /// <summary>
        /// Assigned once by the constructor and reset to null by Clear; every accessor above reads
        /// it through a local copy.
        /// </summary>
        private GQBaseViewBox _ViewBox;
    }
}
#endregion

// eof
