/*
 * A property panel for the colors, material and transparency of a GQViewBox and its documents.
 * Init(view) fills the part combo from the view's documents and selects the viewer's selected
 * document, or the first one. It then enables controls through UpdateState, copies the viewer
 * colors onto the buttons and calls UpdatePart. Color buttons open a ColorDialog, store the chosen
 * color in the matching ViewerProps or DocProps entry and call UpdateProperties on the view.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using GDef;
using GCad;

namespace GCad
{
	public partial class OcViewPropPanel : Panel, IDialogPanel
	{
		private ComboBox  partCombo;
		private ComboBox  matCombo;
		private TrackBar  partTrackBar;
		private TrackBar  groupTrackBar;
		private TrackBar  remTrackBar;
		private Button    partButton;
		private Button    groupButton;
		private Button    remButton;
		private Button    backButton;
		private Button    selColButton;
		private Button    hiColButton;
		private TextBox   partTransBox;
		private TextBox   groupTransBox;
		private TextBox   remTransBox;
		private GroupBox  partGroup;
		private GroupBox  groupGroup;
		private GroupBox  remGroup;
		private Button    defaultButton;
		private Button    saveButton;
		private Button    loadButton;

		private GQViewBox _view;
		/// <summary>
		/// True while InitMaterials fills matCombo and selects its first entry.
		/// </summary>
		private bool _matUpdating;
		/// <summary>
		/// True during Init(view), so the selection changes made there do not reach UpdatePart
		/// through OnSelectedPartChanged; Init calls UpdatePart itself at the end.
		/// </summary>
		private bool _initializing;
		///////////////////////////////////////
		public OcViewPropPanel()
		{
			Init();
		}

		private void AddControl(Control par, Control child)
		{
			par.Controls.Add(child);
		}

		public void Init(GQViewBox view)
		{
			_initializing = true;

			_view = view;
			partCombo.Items.Clear();
			ArrayList docs = _view.Documents;
			for ( int i=0; i<docs.Count; i++ )
			{	partCombo.Items.Add(docs[i]);
			}
			// The viewer's selected document wins; otherwise the first entry is used, and with no
			// documents nothing is selected.
			if ( _view.Viewer.SelectedDoc != null )
			{	partCombo.SelectedItem = _view.Viewer.SelectedDoc;
			}
			else if ( docs.Count > 0 )
			{	partCombo.SelectedIndex = 0;
			}

			UpdateState();
			// InitProperties runs before the viewer colors are read from ViewerProps below.
			_view.InitProperties();
			GViewerProperties vprop = _view.ViewerProps;

			backButton.BackColor = vprop.BackColor;
			selColButton.BackColor = vprop.SelectionColor;
			hiColButton.BackColor = vprop.HilightColor;
			UpdatePart();
			_initializing = false;
		}

		private void InitMaterials()
		{
			_matUpdating = true;
			ArrayList mats = KEventSink.GetMaterials();
			for ( int i=0; i<mats.Count; i++ )
			{	matCombo.Items.Add(mats[i]);
			}
			matCombo.SelectedIndex = 0;
			_matUpdating = false;
		}

		private void InitCombo(ComboBox box, int tab, int row)
		{
			box.TabIndex = tab;
			box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			// Combos sit at x=112 in the given row and stretch with the panel's width.
			box.Location = new System.Drawing.Point(112, row);
			box.Size = new System.Drawing.Size(216, 21);
		}

		private void InitTransBox(TextBox box, int tab)
		{
			box.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			box.BackColor = Color.White;
			box.BorderStyle = BorderStyle.FixedSingle;
			box.Enabled = false;
			box.Location = new System.Drawing.Point(272, 16);
			box.Size = new System.Drawing.Size(40, 20);
			box.TabIndex = tab;
			box.Text = "0 %";
			box.TextAlign = HorizontalAlignment.Right;
		}

		private void InitColorButton(Button button, int tab)
		{
			button.TabIndex = tab;
			button.BackColor = Color.Gainsboro;
			button.Location = new System.Drawing.Point(8, 16);
			button.Size = new System.Drawing.Size(72, 24);
			button.Text = "...";
			button.Click += new System.EventHandler(this.OnButtonClick);
		}

		private void InitTrackBar(TrackBar track, int tab)
		{
			track.TabIndex = tab;
			track.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			track.AutoSize = false;
			track.Location = new System.Drawing.Point(96, 8);
			track.Size = new System.Drawing.Size(168, 32);
			track.TickStyle = TickStyle.TopLeft;
			track.Minimum = 0;
			track.Maximum = 100;
			track.SmallChange = 1;
			track.LargeChange = 10;
			track.TickFrequency = 10;
			// ValueChanged fires on every change to Value, including changes made in code, so
			// OnTrackBarScroll also runs when values are set programmatically.
			track.ValueChanged += new System.EventHandler(this.OnTrackBarScroll);
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			ColorDialog dlg = null; 
			Button button = sender as Button;
			dlg = new ColorDialog();
			// The dialog opens at the button's current color. The button shows the new color even
			// when no view is attached.
			dlg.Color = button.BackColor;
			dlg.SolidColorOnly = false;
			if ( dlg.ShowDialog() == DialogResult.OK )
			{	button.BackColor = dlg.Color;
				if ( _view != null )
				{	if ( button == backButton )
					{	_view.ViewerProps.BackColor = dlg.Color;
					}
					else if ( button == hiColButton )
					{	_view.ViewerProps.HilightColor = dlg.Color;
					}
					else if ( button == selColButton )
					{	_view.ViewerProps.SelectionColor = dlg.Color;
					}
					else if ( button == partButton )
					{	_view.DocProps.PartColor = dlg.Color;
					}
					else if ( button == groupButton )
					{	_view.DocProps.GroupColor = dlg.Color;
					}
					else
					{	_view.DocProps.RemainColor = dlg.Color;
					}
				
					// The view is updated after every accepted color change.
					_view.UpdateProperties();
				}
			}
			dlg.Dispose();
		}

		private void OnSelectedPartChanged(object sender, System.EventArgs e)
		{
			if ( !_initializing) 
			{	UpdatePart();
			}
		}

		private void OnClickDefault(object sender, EventArgs e)
		{
		}

		private void OnClickLoad(object sender, EventArgs e)
		{	this.Load();
		}

		private void OnClickSave(object sender, EventArgs e)
		{	this.Save();
		}

		/////////////////////////////////////////////
		private void UpdateState()
		{
			// The material combo needs at least one part; the part combo needs more than one,
			// since a single entry offers no choice.
			bool has = partCombo.Items.Count > 0;
			matCombo.Enabled = has;
			partCombo.Enabled= partCombo.Items.Count > 1;
			if ( _view != null )
			{
				int mode = _view.Viewer.SelectionMode;
				// In a non-wireframe view with selection mode 10, 11 or 12, the part group is
				// disabled but its track bar stays active, and the group and remainder controls
				// depend on whether there are parts. Otherwise only the part group is usable, and
				// its track bar only outside wireframe.
				if ( !_view.WireFrame 
					&& ( mode == 10
						|| mode == 11
						|| mode == 12 ) )
				{
					partGroup.Enabled = false;
					partTrackBar.Enabled = true;
					groupGroup.Enabled = has;
					remGroup.Enabled = has;
					remTrackBar.Enabled = has;
				}
				else
				{
					partGroup.Enabled = has;
					partTrackBar.Enabled = !_view.WireFrame;
					groupGroup.Enabled = false;
					remGroup.Enabled = false;
					remTrackBar.Enabled = false;
				}
			}
		}

		/////////////////////////////////////////////
		private void UpdateMaterial(int mat, bool hasMat)
		{
			// With no material, index 0 is selected. With one, the entry whose Index matches is
			// chosen, or 1 if none matches; for example, mat 4 found at position 3 selects 3.
			int si = 0;
			if ( hasMat )
			{	si = 1;
				for ( int i=0; i<matCombo.Items.Count; i++ )
				{	MatStruct m = matCombo.Items[i] as MatStruct;
					if ( m != null && m.Index == mat )
					{	si = i;
						break;
					}
				}
			}
			matCombo.SelectedIndex = si;
		}

		/////////////////////////////////////////////
		private static bool GreaterEps(double a, double b)
		{	return Math.Abs(a-b) >= 0.01;
		}

		public void SetVisible(bool v)
		{
			this.Visible = v;
		}

	}
}
