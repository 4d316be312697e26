/*
 * Hosts an SVG editor as a Windows Forms user control, with a toolbar, a design surface, a
 * property grid and a text code view that all work on one shared SvgObject drawing. The
 * constructor builds the icon list first, then the design panel and property grid, then the
 * toolbar, whose buttons index into that icon list, and then the hidden code editor. Loading
 * replaces the drawing's SVG node and refreshes whichever view is visible, and ResultXml or Save
 * format the drawing back into an svg element. A manual reset event lets another thread block in
 * WaitForResume until the Save To DB button calls Resume, and then read the Quit flag that the Cut
 * and Copy buttons set.
 */
using System;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

using Svg.ToolBar;
using Svg.Icons;
using Svg.IcnToSvg;

namespace Svg
{
    public class SvgEditor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel _panel1;

		MyToolBar toolbar;

		MyToolBarButton	tbbNew,tbbOpen,tbbSave,tbbSaveToDB,tbbSep1,
						tbbDelete,tbbCut,tbbCopy,tbbPaste,tbbToFront,
						tbbToBack,tbbSep2,
						tbbRect,tbbCircle,tbbEllipse,tbbLine,tbbPolyline,tbbPolygon,tbbPath,tbbText,tbbSep3,
						tbbZoomminus,tbbZoomplus,tbbZoomscreen,tbbZoomtosel,tbbSep4,
						tbbSnap,tbbSep5,tbbCode,tbbComment,tbbUncomment,tbbSep6;

		public MyToolBarComboBox tbbZoom;

		/// <summary>
		/// The single drawing that the design panel, the property grid and the code editor all read
		/// and edit; the toolbar handlers act on whatever object this holds at the time.
		/// </summary>
		private SvgObject _svgObject=null;
		private DesignPanel _designPanel;
		private CodeEditor _codeEditor;
		/// <summary>
		/// Created unsignaled, so a thread calling WaitForResume blocks until Resume is called;
		/// Suspend puts it back into the blocking state.
		/// </summary>
		private System.Threading.ManualResetEvent _waitEvent;
		private bool _stopPaint=false;
		private System.Windows.Forms.ImageList icoList;
		private Matrix zoomMatrix;

		/// <summary>
		/// The cursor that RestoreCursor puts back on the control after a wait cursor; it holds the
		/// default cursor.
		/// </summary>
		private System.Windows.Forms.Cursor _currentCursor=System.Windows.Forms.Cursors.Default;

		private System.Windows.Forms.Panel _panel2;
		private System.Windows.Forms.Panel _panel3;
		public System.Windows.Forms.PropertyGrid _propertyGrid1;
		public System.Windows.Forms.PropertyGrid _propertyGrid2;
		private System.Windows.Forms.Splitter _splitter1;
		private System.Windows.Forms.Splitter _splitter2;
		private System.ComponentModel.IContainer components;

		private string lastDir="d:\\npp\\svgall\\svgs\\";

		private bool _quit=false;

		public SvgEditor()
		{
			// The order matters: the toolbar reads images by index from icoList, and
			// SetSelectedObject below needs the property grid that InitializeDesignPanel creates.
			InitializeImages();
			InitializeDesignPanel();
			InitializeToolBar();
			InitializeCodeBox();

			_waitEvent=new System.Threading.ManualResetEvent(false);
			SetSelectedObject(_svgObject);

			// Starts in fit-to-screen mode with the toggle shown pressed; the scale is then set to
			// 1, and tbbZoom exists by now, so OnScaleFactorChanged can update the combo text.
			tbbZoomscreen.ToggleState=true;
			_designPanel.ScaleFactor=1;
		}

		/// <summary>
		/// Signals the wait event and releases every thread blocked in WaitForResume until Suspend
		/// resets it.
		/// </summary>
		public void Resume()
		{
			_waitEvent.Set();
		}

		public void Suspend()
		{
			_waitEvent.Reset();	
		}

		public void WaitForResume()
		{
			_waitEvent.WaitOne();	
		}

		/// <summary>
		/// The getter returns the drawing's stored file name; the setter loads by extension and
		/// does nothing for a null value.
		/// </summary>
		public string SourceFile
		{
			get {return _svgObject.SvgFileName;}
			set 
			{
				if (value!=null)
				{
					// The extension is lowercased, so ".SVG" and ".svg" take the same branch; an
					// extension that matches neither branch loads nothing but still refreshes the
					// view and resets the selection.
					string ext=Path.GetExtension(value).ToLower();
					if (ext==".svg")
					{
						NewSvgObject(0,0);

						// For .svg files the path is stored as the file name of the current
						// drawing object.
						_svgObject.SvgFileName=value;
					}
					if (ext==".qof" || ext==".txt") //QofView, IcnTool project
					{
						// Project text is read with the system default ANSI encoding, converted to
						// an SVG document, and its root element becomes the drawing's node.
						StreamReader sr=new StreamReader(value,System.Text.Encoding.Default);
						string icn=sr.ReadToEnd();
						sr.Close();
						XmlDocument doc=IcnToSvg.IcnToSvg.GetSvg(icn);

						_svgObject.SvgNode=doc.DocumentElement;
					}

					// Only the visible view is refreshed: in code view the text is regenerated
					// from the drawing, otherwise the design panel is rebound and set to fit the
					// drawing to the screen.
					if (_codeEditor.Visible)
					{
						BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
						_codeEditor.Text=_svgObject.SvgString();
						RestoreCursor();
					}
					else
					{
						_designPanel.SvgObject=_svgObject;
						_designPanel.AutoScale=true;
						_designPanel.Refresh();
					}
					SetSelectedObject(null);
				}
			}
		}

		/// <summary>
		/// Setting this swaps the drawing's SVG node, rebinds and fits the design panel, and shows
		/// the whole drawing in the property grid.
		/// </summary>
		public XmlNode SourceXml
		{
			get {return _svgObject.SvgNode;}
			set
			{
				_svgObject.SvgNode=value;
				_designPanel.SvgObject=_svgObject;
				_designPanel.AutoScale=true;
				_designPanel.Refresh();
				SetSelectedObject(null);
			}
		}

		/// <summary>
		/// Converts project text to SVG the same way SourceFile does for .qof and .txt files, then
		/// displays the result fitted to the screen.
		/// </summary>
		public string SourceIcn
		{
			set
			{
				XmlDocument doc=IcnToSvg.IcnToSvg.GetSvg(value);
				_svgObject.SvgNode=doc.DocumentElement;
				_designPanel.SvgObject=_svgObject;
				_designPanel.AutoScale=true;
				_designPanel.Refresh();
				SetSelectedObject(null);
			}
		}

		/// <summary>
		/// Formats the drawing, with its edits, into a fresh svg element that carries the current
		/// viewBox, and returns that element.
		/// </summary>
		public XmlNode ResultXml
		{
			get
			{
				//reformat
				XmlDocument doc=_svgObject.SvgNode.OwnerDocument;
				// The element is made by the drawing's own XmlDocument, so a caller can insert it
				// there without importing it; it is not attached to that document's tree.
				XmlElement node=doc.CreateElement("svg");
				node.SetAttribute("viewBox",_svgObject.SvgViewBoxString);
				_svgObject.Format(node);
				return node;
			}
		}

		public bool Quit
		{
			get {return _quit;}
		}

		/// <summary>
		/// A null argument shows the whole drawing in the property grid instead of clearing it, so
		/// the grid never stays empty.
		/// </summary>
		public void SetSelectedObject(object o)
		{
			if (o!=null)
			{
				_propertyGrid1.SelectedObject=o;
				return;
			}
			_propertyGrid1.SelectedObject=_svgObject;
		}

		public void SetSelectedObjects(object[] o)
		{
			_propertyGrid1.SelectedObjects=o;
		}

		/// <summary>
		/// The add order fixes the indexes the toolbar uses: 0 to 2 are file actions, 3 to 8 are
		/// editing, 9 to 16 are shapes, 17 to 20 are zoom, 21 is snap, 22 to 24 are code view, and
		/// the Save To DB icon, added last, is index 25.
		/// </summary>
		private void InitializeImages()
		{
			icoList=new ImageList();

			icoList.Images.Add(IconLoader.LoadIcon("new.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("open.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("save.ico"));

			icoList.Images.Add(IconLoader.LoadIcon("delete.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("cut.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("copy.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("paste.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("ToFront.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("ToBack.ico"));

			icoList.Images.Add(IconLoader.LoadIcon("rect.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("circle.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("ellipse.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("line.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("polyline.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("polygon.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("path.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("text.ico"));

			icoList.Images.Add(IconLoader.LoadIcon("zoomminus.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("zoomplus.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("zoomscreen.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("zoomtosel.ico"));

			icoList.Images.Add(IconLoader.LoadIcon("SnapToGrid.ico"));

			icoList.Images.Add(IconLoader.LoadIcon("code.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("comment.ico"));
			icoList.Images.Add(IconLoader.LoadIcon("uncomment.ico"));
 
			icoList.Images.Add(IconLoader.LoadIcon("savetodb.ico"));
		}

		private void InitializeDesignPanel()
		{
			// Zero width and height pick the default 800 by 600 canvas in NewSvgObject.
			_svgObject=NewSvgObject(0,0);

			_propertyGrid1=new PropertyGrid();
			_propertyGrid2=new PropertyGrid();
			_splitter1=new Splitter();
			_splitter2=new Splitter();

			// Layout is suspended while the panels and grids are built, and resumed without an
			// immediate layout pass at the end.
			this.SuspendLayout();
			
			_panel1=new Panel();
			_panel1.Dock=DockStyle.Fill; 
		
			_panel2=new Panel();
			_panel2.Dock=DockStyle.Fill; 

			_panel3=new Panel();
			_panel3.Dock=DockStyle.Right;
			// The right-docked panel keeps the property grid at a fixed 250 pixel width beside the
			// design surface.
			_panel3.Width=250;

			_propertyGrid1.CommandsVisibleIfAvailable=true;
			_propertyGrid1.Dock=DockStyle.Fill;
			_propertyGrid1.LargeButtons=false;
			_propertyGrid1.LineColor = SystemColors.ScrollBar;
			_propertyGrid1.Name = "_propertyGrid1";
			_propertyGrid1.Text = "_propertyGrid1";
			_propertyGrid1.ViewBackColor=SystemColors.Window;
			_propertyGrid1.ViewForeColor=SystemColors.WindowText;
			// Each property edit repaints the design panel so a changed attribute shows at once.
			_propertyGrid1.PropertyValueChanged+=new PropertyValueChangedEventHandler(_propertyGrid1_PropertyValueChanged);

			_propertyGrid2.CommandsVisibleIfAvailable=true;
			_propertyGrid2.Dock=DockStyle.Bottom;
			_propertyGrid2.LargeButtons=false;
			_propertyGrid2.LineColor = SystemColors.ScrollBar;
			_propertyGrid2.Name = "_propertyGrid2";
			_propertyGrid2.Text = "_propertyGrid2";
			_propertyGrid2.Height=200;
			_propertyGrid2.ViewBackColor=SystemColors.Window;
			_propertyGrid2.ViewForeColor=SystemColors.WindowText;
			_propertyGrid2.PropertyValueChanged+=new PropertyValueChangedEventHandler(_propertyGrid2_PropertyValueChanged);

			_splitter1.Dock=DockStyle.Right;
			_splitter1.Location=new System.Drawing.Point(413,0);
			_splitter1.Name="_splitter1";
			_splitter1.Size=new System.Drawing.Size(3,368);
			_splitter1.TabStop=false;

			_splitter2.Dock=DockStyle.Bottom;
			_splitter2.Name="_splitter2";
			_splitter2.Size=new System.Drawing.Size(100,3);
			_splitter2.TabStop=false;

			Controls.Add(_panel1);
			Controls.Add(_panel2);

			// The design panel is given this control, the shared drawing and the fill panel; its
			// scale changes are echoed into the zoom combo by OnScaleFactorChanged.
			_designPanel=new DesignPanel(this,_svgObject,_panel1);
			_designPanel.Dock=DockStyle.Fill;
			_designPanel.ScaleFactorChanged+=new ScaleHandler(OnScaleFactorChanged);
			_designPanel.AutoScale=false;

			_panel1.Controls.Add(_splitter1);
			_panel1.Controls.Add(_panel3);
		
			_panel3.Controls.Add(_propertyGrid1);

			this.Name="SvgEditor";
			this.Size=new System.Drawing.Size(640,368);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Items are added left to right in the order shown, with separator buttons between groups;
		/// each button takes its icon by the index fixed in InitializeImages.
		/// </summary>
		private void InitializeToolBar()
		{
			toolbar=new MyToolBar();
			toolbar.Dock=DockStyle.Top;
			Controls.Add(toolbar);

			tbbNew=new MyToolBarButton();
			tbbNew.Image=this.icoList.Images[0];
			tbbNew.Click+=new EventHandler(tbbNew_Click);
			toolbar.AddItem(tbbNew);
			toolbar.toolTip.SetToolTip(tbbNew,"New");

			tbbOpen=new MyToolBarButton();
			tbbOpen.Image=this.icoList.Images[1];
			tbbOpen.Name="tbbOpen";
			tbbOpen.Click+=new EventHandler(tbbOpen_Click);
			toolbar.AddItem(tbbOpen);
			toolbar.toolTip.SetToolTip(tbbOpen,"Open");

			tbbSave=new MyToolBarButton();
			tbbSave.Image=this.icoList.Images[2];
			tbbSave.Click+=new EventHandler(tbbSave_Click);
			toolbar.AddItem(tbbSave);
			toolbar.toolTip.SetToolTip(tbbSave,"Save");

			tbbSaveToDB=new MyToolBarButton();
			tbbSaveToDB.Image=this.icoList.Images[25];
			tbbSaveToDB.Click+=new EventHandler(tbbSaveToDB_Click);
			toolbar.AddItem(tbbSaveToDB);
			tbbSaveToDB.Enabled=true;
			toolbar.toolTip.SetToolTip(tbbSaveToDB,"Save To DB");

			tbbSep1=new MyToolBarButton();
			tbbSep1.Style=MyToolBarButton.ButtonStyles.Seperator;
			toolbar.AddItem(tbbSep1);
			
			tbbDelete=new MyToolBarButton();
			tbbDelete.Image=this.icoList.Images[3];
			tbbDelete.Click+=new EventHandler(tbbDelete_Click);
			toolbar.AddItem(tbbDelete);
			toolbar.toolTip.SetToolTip(tbbDelete,"Delete");

			tbbCut=new MyToolBarButton();
			tbbCut.Image=this.icoList.Images[4];
			tbbCut.Click+=new EventHandler(tbbCut_Click);
			tbbCut.Enabled=true;
			toolbar.AddItem(tbbCut);
			toolbar.toolTip.SetToolTip(tbbCut,"Cut");

			tbbCopy=new MyToolBarButton();
			tbbCopy.Image=this.icoList.Images[5];
			tbbCopy.Click+=new EventHandler(tbbCopy_Click);
			tbbCopy.Enabled=true;
			toolbar.AddItem(tbbCopy);
			toolbar.toolTip.SetToolTip(tbbCopy,"Copy");

			tbbPaste=new MyToolBarButton();
			tbbPaste.Image=this.icoList.Images[6];
			tbbPaste.Click+=new EventHandler(tbbPaste_Click);
			// Paste, the polyline, polygon, path and text tools, and the comment buttons start
			// disabled; tbbCode_Click enables the comment buttons only while the code view is
			// shown.
			tbbPaste.Enabled=false;
			toolbar.AddItem(tbbPaste);
			toolbar.toolTip.SetToolTip(tbbPaste,"Paste");

			tbbToFront=new MyToolBarButton();
			tbbToFront.Image=this.icoList.Images[7];
			tbbToFront.Click+=new EventHandler(tbbToFront_Click);
			toolbar.AddItem(tbbToFront);			
			toolbar.toolTip.SetToolTip(tbbToFront,"To Front");

			tbbToBack=new MyToolBarButton();
			tbbToBack.Image=this.icoList.Images[8];
			tbbToBack.Click+=new EventHandler(tbbToBack_Click);
			toolbar.AddItem(tbbToBack);
			toolbar.toolTip.SetToolTip(tbbToBack,"To Back");

			tbbSep2=new MyToolBarButton();
			tbbSep2.Style=MyToolBarButton.ButtonStyles.Seperator;
			toolbar.AddItem(tbbSep2);

			tbbRect=new MyToolBarButton();
			tbbRect.Image=this.icoList.Images[9];
			tbbRect.Click+=new EventHandler(tbbRect_Click);
			toolbar.AddItem(tbbRect);
			toolbar.toolTip.SetToolTip(tbbRect,"Rectangle");

			tbbCircle=new MyToolBarButton();
			tbbCircle.Image=this.icoList.Images[10];
			tbbCircle.Click+=new EventHandler(tbbCircle_Click);
			toolbar.AddItem(tbbCircle);
			toolbar.toolTip.SetToolTip(tbbCircle,"Circle");

			tbbEllipse=new MyToolBarButton();
			tbbEllipse.Image=this.icoList.Images[11];
			tbbEllipse.Click+=new EventHandler(tbbEllipse_Click);
			toolbar.AddItem(tbbEllipse);
			toolbar.toolTip.SetToolTip(tbbEllipse,"Ellipse");

			tbbLine=new MyToolBarButton();
			tbbLine.Image=this.icoList.Images[12];
			tbbLine.Click+=new EventHandler(tbbLine_Click);
			toolbar.AddItem(tbbLine);
			toolbar.toolTip.SetToolTip(tbbLine,"Line");

			tbbPolyline=new MyToolBarButton();
			tbbPolyline.Image=this.icoList.Images[13];
			tbbPolyline.Click+=new EventHandler(tbbPolyline_Click);
			toolbar.AddItem(tbbPolyline);
			tbbPolyline.Enabled=false;
			toolbar.toolTip.SetToolTip(tbbPolyline,"Polyline");

			tbbPolygon=new MyToolBarButton();
			tbbPolygon.Image=this.icoList.Images[14];
			tbbPolygon.Click+=new EventHandler(tbbPolygon_Click);
			toolbar.AddItem(tbbPolygon);
			tbbPolygon.Enabled=false;
			toolbar.toolTip.SetToolTip(tbbPolygon,"Polygon");

			tbbPath=new MyToolBarButton();
			tbbPath.Image=this.icoList.Images[15];
			tbbPath.Click+=new EventHandler(tbbPath_Click);
			toolbar.AddItem(tbbPath);
			tbbPath.Enabled=false;
			toolbar.toolTip.SetToolTip(tbbPath,"Path");

			tbbText=new MyToolBarButton();
			tbbText.Image=this.icoList.Images[16];
			tbbText.Click+=new EventHandler(tbbText_Click);
			toolbar.AddItem(tbbText);
			tbbText.Enabled=false;
			toolbar.toolTip.SetToolTip(tbbText,"Text");

			tbbSep3=new MyToolBarButton();
			tbbSep3.Style=MyToolBarButton.ButtonStyles.Seperator;
			toolbar.AddItem(tbbSep3);
						
			// The combo lists preset zoom levels as percentage text, which
			// tbbZoom_SelectedValueChanged parses back into a scale factor.
			tbbZoom=new MyToolBarComboBox();
			tbbZoom.Width=60;
			tbbZoom.MaxDropDownItems=11;
			tbbZoom.Items.AddRange(new object[] {
													"10%",
													"50%",
													"100%",
													"150%",
													"200%",
													"300%",
													"400%",
													"500%",
													"600%",
													"700%",
													"800%"});
			toolbar.AddItem(tbbZoom);
			toolbar.toolTip.SetToolTip(tbbZoom,"Zoom");
			// The selection handler is attached only while the combo has focus, so text set by
			// OnScaleFactorChanged while focus is elsewhere does not feed back into the scale.
			tbbZoom.Enter+=new EventHandler(tbbZoom_Enter);
			tbbZoom.Leave+=new EventHandler(tbbZoom_Leave);

			tbbZoomminus=new MyToolBarButton();
			tbbZoomminus.Image=this.icoList.Images[17];
			tbbZoomminus.Click+=new EventHandler(tbbZoomminus_Click);
			toolbar.AddItem(tbbZoomminus);
			toolbar.toolTip.SetToolTip(tbbZoomminus,"Zoom -");

			tbbZoomplus=new MyToolBarButton();
			tbbZoomplus.Image=this.icoList.Images[18];
			tbbZoomplus.Click+=new EventHandler(tbbZoomplus_Click);
			toolbar.AddItem(tbbZoomplus);
			toolbar.toolTip.SetToolTip(tbbZoomplus,"Zoom +");

			tbbZoomscreen=new MyToolBarButton();
			tbbZoomscreen.Name="tbbZoomscreen";
			// A toggle button, so its ToggleState records whether fit-to-screen is on; the zoom
			// handlers clear it when they set a fixed scale.
			tbbZoomscreen.Style=MyToolBarButton.ButtonStyles.ToogleButton;
			tbbZoomscreen.Image=this.icoList.Images[19];
			tbbZoomscreen.Click+=new EventHandler(tbbZoomscreen_Click);
			toolbar.AddItem(tbbZoomscreen);
			toolbar.toolTip.SetToolTip(tbbZoomscreen,"Zoom to Screen");

			tbbZoomtosel=new MyToolBarButton();
			tbbZoomtosel.Image=this.icoList.Images[20];
			tbbZoomtosel.Click+=new EventHandler(tbbZoomtosel_Click);
			toolbar.AddItem(tbbZoomtosel);
			toolbar.toolTip.SetToolTip(tbbZoomtosel,"Zoom to Selection");

			tbbSep4=new MyToolBarButton();
			tbbSep4.Name="tbbSep4";
			tbbSep4.Style=MyToolBarButton.ButtonStyles.Seperator;
			toolbar.AddItem(tbbSep4);

			tbbSnap=new MyToolBarButton();
			tbbSnap.Name="tbbSnap";
			tbbSnap.Style=MyToolBarButton.ButtonStyles.ToogleButton;
			tbbSnap.Image=this.icoList.Images[21];
			tbbSnap.Click+=new EventHandler(tbbSnap_Click);
			toolbar.AddItem(tbbSnap);
			toolbar.toolTip.SetToolTip(tbbSnap,"Snap to grid");

			tbbSep5=new MyToolBarButton();
			tbbSep5.Style=MyToolBarButton.ButtonStyles.Seperator;
			toolbar.AddItem(tbbSep5);

			tbbCode=new MyToolBarButton();
			tbbCode.Name="tbbCode";
			tbbCode.Style=MyToolBarButton.ButtonStyles.ToogleButton;
			tbbCode.Image=this.icoList.Images[22];
			tbbCode.Click+=new EventHandler(tbbCode_Click);
			toolbar.AddItem(tbbCode);
			toolbar.toolTip.SetToolTip(tbbCode,"Code");

			tbbComment=new MyToolBarButton();
			tbbComment.Name="tbbComment";
			tbbComment.Image=this.icoList.Images[23];
			tbbComment.Click+=new EventHandler(tbbComment_Click);
			tbbComment.Enabled=false;
			toolbar.AddItem(tbbComment);
			toolbar.toolTip.SetToolTip(tbbComment,"Comment");

			tbbUncomment=new MyToolBarButton();
			tbbUncomment.Name="tbbUncomment";
			tbbUncomment.Image=this.icoList.Images[24];
			tbbUncomment.Click+=new EventHandler(tbbUncomment_Click);
			tbbUncomment.Enabled=false;
			toolbar.AddItem(tbbUncomment);
			toolbar.toolTip.SetToolTip(tbbUncomment,"Uncomment");

			tbbSep6=new MyToolBarButton();
			tbbSep6.Style=MyToolBarButton.ButtonStyles.Seperator;
			toolbar.AddItem(tbbSep6);

		}
		
		private void InitializeCodeBox()
		{
			_codeEditor=new CodeEditor();
			_codeEditor.Visible=false;
			_codeEditor.Dock=DockStyle.Fill;
			_codeEditor.BorderStyle=BorderStyle.None;
			_codeEditor.Font = new Font("Courier New", 10f, FontStyle.Regular);
			Controls.Add(_codeEditor);
		}

		/// <summary>
		/// A zero sum of width and height falls back to 800 by 600; for example NewSvgObject(0,0)
		/// builds a node for the rectangle (0,0,800,600).
		/// </summary>
		private SvgObject NewSvgObject(int w, int h)
		{
			SvgObject res=new SvgObject(this);
			if (w+h==0)
			{
				w=800;
				h=600;
			}
			res.SvgNode=SvgExec.NewSvgNode(new Rectangle(0,0,w,h));
			return res;
		}

		private void tbbNew_Click(object sender, System.EventArgs e)
		{
			BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
			// Replaces the shared drawing with a blank 800 by 600 canvas shown at 100 percent
			// scale instead of fitted.
			_svgObject=NewSvgObject(800,600);
			_designPanel.SvgObject=_svgObject;
			_designPanel.AutoScale=false;
			_designPanel.ScaleFactor=1;
			SetSelectedObject(null);
			RestoreCursor();
		}

		private void tbbOpen_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog dlg=new OpenFileDialog();
			dlg.Filter="SVG Files (*.svg)|*.svg|All Files (*.*)|*.*";
			dlg.FilterIndex=0;
			dlg.InitialDirectory=lastDir;
			if (dlg.ShowDialog(this)==DialogResult.OK)
			{
				this.Invalidate();
				BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
				// Loading goes through the SourceFile setter, which picks the loader from the file
				// extension.
				SourceFile=dlg.FileName;
				RestoreCursor();
			}
			// Runs even when the dialog is cancelled, so the grid shows the whole drawing
			// afterwards.
			SetSelectedObject(_svgObject);
		}

		private void tbbSave_Click(object sender, System.EventArgs e)
		{
			// The button state is set back to normal before the modal dialog opens.
			tbbSave.State=MyToolBarButton.States.Normal;

			SaveFileDialog dlg=new SaveFileDialog();
			dlg.FileName=_svgObject.SvgFileName;
			dlg.AddExtension=true;
			dlg.DefaultExt=".svg";
			dlg.Filter="SVG Files (*.svg)|*.svg|All Files (*.*)|*.*";
			dlg.FilterIndex=0;
			dlg.InitialDirectory=lastDir;
			if (dlg.ShowDialog(this)==DialogResult.OK)
			{
				string f=dlg.FileName;
				XmlDocument doc=new XmlDocument();
				// Writes an XML declaration with version 1.0, no encoding attribute and standalone
				// set to yes ahead of the root.
				doc.PrependChild(doc.CreateXmlDeclaration("1.0","","yes"));

				XmlElement node=doc.CreateElement("svg");
				node.SetAttribute("viewBox",_svgObject.SvgViewBoxString);

				// The drawing writes its content into the new svg element, which already carries
				// the current viewBox, and that element becomes the document root before the file
				// is saved.
				_svgObject.Format(node);

				doc.AppendChild(node);
				doc.Save(f);
			}
		}

		private void tbbSaveToDB_Click(object sender, System.EventArgs e)
		{
			// Releases any thread blocked in WaitForResume; that thread can then read ResultXml
			// and Quit.
			Resume();
		}

		private void _propertyGrid2_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			_designPanel.Refresh();
		}

		private void _propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			_designPanel.Refresh();
		}

		private void tbbDelete_Click(object sender, System.EventArgs e)
		{
			// The drawing removes its selected elements, and the panel is invalidated so it
			// repaints without them.
			_svgObject.DeleteSelected();
			_designPanel.Invalidate();
		}

		private void tbbCut_Click(object sender, System.EventArgs e)
		{
			// Sets the flag read through the Quit property to true; the Copy button sets it back
			// to false.
			_quit=true;
		}

		private void tbbCopy_Click(object sender, System.EventArgs e)
		{
			_quit=false;
		}

		private void tbbPaste_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tbbToFront_Click(object sender, System.EventArgs e)
		{
			// The drawing reorders its selected elements, and the panel is invalidated to repaint
			// in the new order.
			_svgObject.ToFront();
			_designPanel.Invalidate();
		}

		private void tbbToBack_Click(object sender, System.EventArgs e)
		{
			_svgObject.ToBack();
			_designPanel.Invalidate();	
		}

		private void tbbRect_Click(object sender, System.EventArgs e)
		{
			// The design panel is told which element name the next shape should have; the other
			// shape buttons differ only in the name passed.
			_designPanel.NewSvgElement("rect");
		}

		private void tbbCircle_Click(object sender, System.EventArgs e)
		{
			_designPanel.NewSvgElement("circle");		
		}

		private void tbbEllipse_Click(object sender, System.EventArgs e)
		{
			_designPanel.NewSvgElement("ellipse");	
		}

		private void tbbLine_Click(object sender, System.EventArgs e)
		{
			_designPanel.NewSvgElement("line");	
		}

		private void tbbPolyline_Click(object sender, System.EventArgs e)
		{
			_designPanel.NewSvgElement("polyline");	
		}

		private void tbbPolygon_Click(object sender, System.EventArgs e)
		{
			_designPanel.NewSvgElement("polygon");	
		}

		private void tbbPath_Click(object sender, System.EventArgs e)
		{
			_designPanel.NewSvgElement("path");	
		}

		private void InitializeComponent()
		{ 
			// 
			// SvgEditor
			// 
			this.Name = "SvgEditor";
			this.Size = new System.Drawing.Size(464, 368);

		}

		private void tbbText_Click(object sender, System.EventArgs e)
		{
			_designPanel.NewSvgElement("text");
		}

		/// <summary>
		/// Skipped while OnScaleFactorChanged is writing the combo text, so only a user choice sets
		/// the scale.
		/// </summary>
		private void tbbZoom_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (!_zoomChanged)
			{
				string txt=tbbZoom.Text;
				if (txt.EndsWith("%"))
				{
					// Strips the trailing percent sign, for example "150%" has a trimmed length of
					// 4, so Remove(3,1) gives "150" and a scale factor of 1.5.
					txt=txt.Remove(txt.Trim().Length-1,1);
				}
				// AutoScale is turned off before the text is parsed; text that does not convert to
				// a number throws, the empty catch ignores it, and the scale factor is left
				// unchanged.
				try
				{
					_designPanel.AutoScale=false;
					_designPanel.ScaleFactor=Convert.ToDouble(txt)/100;
					tbbZoomscreen.ToggleState=false;
				}
				catch
				{}
			}
		}

		private void tbbZoom_Enter(object sender, System.EventArgs e)
		{
			tbbZoom.SelectedValueChanged+=new EventHandler(tbbZoom_SelectedValueChanged);
		}

		private void tbbZoom_Leave(object sender, System.EventArgs e)
		{
			tbbZoom.SelectedValueChanged-=new EventHandler(tbbZoom_SelectedValueChanged);
		}

		private void tbbZoomscreen_Click(object sender, System.EventArgs e)
		{
			// The toggle button has already flipped its state by the time this runs, so
			// fit-to-screen follows the pressed state.
			_designPanel.AutoScale=tbbZoomscreen.ToggleState;
		}

		private void tbbZoomminus_Click(object sender, System.EventArgs e)
		{
			double f=_designPanel.ScaleFactor;
			// Steps down by 0.5 only while the factor is above 0.2, for example 1.0 becomes 0.5;
			// either way fit-to-screen is switched off.
			if (f>0.2)
			{
				f-=0.5;
				_designPanel.ScaleFactor=f;
				SetSelectedObject(null);
			}
			_designPanel.AutoScale=false;
			tbbZoomscreen.ToggleState=false;
		}

		private void tbbZoomplus_Click(object sender, System.EventArgs e)
		{
			double f=_designPanel.ScaleFactor;
			// Steps up by 0.5 only while the factor is below 8, for example 1.0 becomes 1.5, and
			// the selection resets to the whole drawing.
			if (f<8)
			{
				f+=0.5;
				_designPanel.ScaleFactor=f;
				SetSelectedObject(null);
			}
			_designPanel.AutoScale=false;
			tbbZoomscreen.ToggleState=false;
		}

		private void tbbZoomtosel_Click(object sender, System.EventArgs e)
		{
			// Puts the design panel into zoom-to-rectangle mode and clears the fit-to-screen
			// toggle.
			_designPanel.ZoomRect=true;
			tbbZoomscreen.ToggleState=false;
		}

		private void tbbSnap_Click(object sender, System.EventArgs e)
		{
			// Snap-to-grid on the design panel follows the toggle's new state.
			_designPanel.Snap=tbbSnap.ToggleState;
		}

		private void tbbCode_Click(object sender, System.EventArgs e)
		{
			// Entering code view serializes the drawing to text, brings the editor to the front
			// and hides the property grid; leaving it parses the text back into the drawing.
			if (tbbCode.ToggleState)
			{
				BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
				_codeEditor.Text=_svgObject.SvgString();
				_codeEditor.Visible=true;
				_codeEditor.BringToFront();
				_propertyGrid1.Visible=false;
				tbbComment.Enabled=true;
				tbbUncomment.Enabled=true;
				RestoreCursor();
			}
			else
			{
				BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
				// The edited text is parsed back into the shared drawing, replacing what the
				// design view shows.
				_svgObject.Parse(new StringReader(_codeEditor.Text));
				if (!_svgObject.IsWrong)
				{
					_propertyGrid1.Visible=true;
					_codeEditor.Visible=false;
					_designPanel.Refresh();
					_propertyGrid1.Refresh();
					tbbComment.Enabled=false;
					tbbUncomment.Enabled=false;
				}
				else
				{
					// When the parse flags an error the toggle is forced back on, so the user
					// stays in the code view to correct the text and the design view is not
					// refreshed.
					tbbCode.ToggleState=true;
				}
				RestoreCursor();
			}
		}

		private void tbbComment_Click(object sender, System.EventArgs e)
		{
			_codeEditor.CommentSelection(true);
		}

		private void tbbUncomment_Click(object sender, System.EventArgs e)
		{
			_codeEditor.CommentSelection(false);
		}

		/// <summary>
		/// Set only while OnScaleFactorChanged writes the combo text, so the selection handler
		/// ignores that change.
		/// </summary>
		private bool _zoomChanged=false;
		private void OnScaleFactorChanged(object source, double arg)
		{
			if (tbbZoom!=null)
			{
				_zoomChanged=true;
				// Converts the factor to a whole percentage, for example 1.5 becomes "150%" and
				// 0.333 becomes "33%".
				int factor=(int)Math.Round(arg*100);
				tbbZoom.Text=factor.ToString()+"%";
				_zoomChanged=false;
			}
		}

		/// <summary>
		/// Shows the given cursor by setting Cursor.Current; the previous value is read but not
		/// kept.
		/// </summary>
		private void BackupCursor(Cursor c)
		{
			Cursor prev=Cursor.Current;//there is need to pick it even if not used anything
			Cursor.Current=c;
		}

		/// <summary>
		/// Assigns the stored default cursor to the control's Cursor property; it does not reset
		/// Cursor.Current.
		/// </summary>
		private void RestoreCursor()
		{
			this.Cursor=_currentCursor;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	}
}
