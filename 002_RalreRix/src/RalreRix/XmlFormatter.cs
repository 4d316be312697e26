/*
 * Converts between designer controls and an XML description of them, in both directions. A table
 * built at construction maps property names to formatter objects. Writing walks controls that
 * implement IDialog and lets the matching formatter add each listed property to the control's
 * element. Reading resolves each element name to a type in the RalreRix.QControls.Dialog
 * namespace, creates it, attaches it to its parent and lets the same formatters parse the
 * properties back. Only properties named in a control's RefList that also have a table entry take
 * part, and oTS and offset are instance state shared between a top-level call and its recursion.
 */
using System;
using System.Collections;
using System.Xml;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using CyveRio;
using RalreRix.QControls.PropertyFormatter;
using RalreRix.QControls.Dialog;
using RalreRix.QControls;

namespace RalreRix
{
	/// <summary>
	/// Holds the formatter table plus either a designer host or a base control, depending on the
	/// constructor used; the other stays null, and the loading methods branch on which one is set.
	/// </summary>
	public class XmlFormatter 
	{		
		/// <summary>
		/// Keys are property names as reported by TypeDescriptor and are compared case-sensitively;
		/// the indexer returns null for a name with no entry, which is why every caller checks
		/// before casting to IPropertyFormatter.
		/// </summary>
		private Hashtable PropFormatters;
		/// <summary>
		/// Set only by the IDesignerHost constructor; WriteSelectedObjects and WriteAllObjects
		/// dereference it directly, so they need an instance built that way.
		/// </summary>
		private IDesignerHost host;
		/// <summary>
		/// Set only by the Control constructor; it parents loaded objects when there is no host,
		/// and CreateControls always uses it as the parent.
		/// </summary>
		private Control baseControl ;
		
		private Font f; // for calcultion of text size

		/// <summary>
		/// Collects the objects created for the top-level XML elements of one load. It is reset
		/// when recursion level 1 is entered and returned by every level, so the caller gets only
		/// top-level objects, not their children.
		/// </summary>
		private ArrayList oTS;

		/// <summary>
		/// Leaves host null, so this instance can load XML into c but cannot use
		/// WriteSelectedObjects or WriteAllObjects.
		/// </summary>
		public XmlFormatter(Control c)
		{
			baseControl = c;
			Init();
		}

		/// <summary>
		/// Leaves baseControl null; loading then parents top-level objects to the host's root
		/// component and creates them as named designer components.
		/// </summary>
		public XmlFormatter(IDesignerHost host)
		{
			this.host = host;
			Init();
		}

		/// <summary>
		/// Called by both constructors before any read or write. Hashtable.Add throws
		/// ArgumentException on a repeated key, so duplicating an entry in this list makes
		/// construction fail. Some entries pass the formatter a name different from the key, as
		/// Font and LanguageText do, but lookup always uses the key, which must equal the property
		/// name.
		/// </summary>
		private	void  Init()
		{
			f = new Font ("Microsoft Sans Serif", 8.25F, FontStyle.Regular,GraphicsUnit.Point);

			PropFormatters = new Hashtable();
			PropFormatters.Add("Action", new XmlGlobalFormatter("Action", true));
			PropFormatters.Add("Anchor", new AnchorFormatter());
			PropFormatters.Add("AllowDrag", new XmlBoolFormatter("AllowDrag", false, false));
			PropFormatters.Add("AllowDrop", new XmlBoolFormatter("AllowDrop", false, true));
			PropFormatters.Add("AllowNumExpr", new AllowNumExprFormatter());
			PropFormatters.Add("AllowRecentList", new AllowRecentListFormatter());
			PropFormatters.Add("Appearance", new AppearanceFormatter());
			PropFormatters.Add("AppendItems", new XmlBoolFormatter("AppendItems", false, false));
			PropFormatters.Add("AutoSize", new AutoSizeFormatter());
			PropFormatters.Add("BackColor", new XmlColorFormatter("BackColor"));
			PropFormatters.Add("BackColorChecked", new XmlColorFormatter("BackColorChecked"));
			PropFormatters.Add("BackColorActive", new XmlColorFormatter("BackColorActive"));
			PropFormatters.Add("BackgroundColor", new XmlColorFormatter("BackgroundColor"));
			PropFormatters.Add("BarPadding", new BarPaddingFormatter());
			PropFormatters.Add("BorderStyle", new BorderStyleFormatter());
			PropFormatters.Add("BorderColor", new XmlColorFormatter("BorderColor"));
			PropFormatters.Add("CalendarFont", new CalendarFontFormatter());
			PropFormatters.Add("CheckAlign", new XmlEnumFormatter("CheckAlign", typeof(ContentAlignment), "MiddleLeft"));
			PropFormatters.Add("CheckFileExists", new XmlBoolFormatter("CheckFileExists", true));
			PropFormatters.Add("Content", new ContentFormatter());
			PropFormatters.Add("ColorFilter", new ColorFilterFormatter());
			PropFormatters.Add("Cols", new XmlGlobalAttributeFormatter("Cols"));
			PropFormatters.Add("Culture", new CultureInfoFormatter("Culture"));
			PropFormatters.Add("CustomFormat", new CustomFormatFormatter());
			PropFormatters.Add("CustomColors", new XmlStringArrFormatter("CustomColors"));
			PropFormatters.Add("CustomDashStyles", new XmlStringArrFormatter("CustomDashStyles"));
			PropFormatters.Add("CustomLineWidths", new XmlStringArrFormatter("CustomLineWidths"));
			PropFormatters.Add("DecimalLength", new XmlGlobalFormatter("DecimalLength"));
			PropFormatters.Add("DecimalPlaces", new XmlGlobalFormatter("DecimalPlaces"));
			PropFormatters.Add("DialogStyle", new DialogStyleFormatter());			
			PropFormatters.Add("Distance", new XmlGlobalFormatter("Distance"));
			PropFormatters.Add("DrawGrid", new XmlBoolFormatter("DrawGrid", false));
			PropFormatters.Add("DrawingColor", new XmlColorFormatter("DrawingColor"));
			PropFormatters.Add("DrawingColorInTol", new XmlColorFormatter("DrawingColorInTol"));
			PropFormatters.Add("DrawingColorInWarn", new XmlColorFormatter("DrawingColorInWarn"));
			PropFormatters.Add("DrawingColorOutUpperTol", new XmlColorFormatter("DrawingColorOutUpperTol"));
			PropFormatters.Add("DrawingColorOutLowerTol", new XmlColorFormatter("DrawingColorOutLowerTol"));
			PropFormatters.Add("DrawValue", new XmlBoolFormatter("DrawValue", false, true));
			PropFormatters.Add("Dock", new DockFormatter());
			PropFormatters.Add("DropDownWidth", new DropDownWidthFormatter());
			PropFormatters.Add("DropDownStyle", new XmlEnumFormatter("DropDownStyle", typeof(ComboBoxStyle), "DropDown"));
			PropFormatters.Add("DsgName", new DsgNameFormatter());
			PropFormatters.Add("Exact", new XmlBoolFormatter("Exact", false));
			PropFormatters.Add("ExitProcInst", new ExitProcInstFormatter());
			PropFormatters.Add("Enabled", new XmlBoolFormatter("Enabled", true, false));
			PropFormatters.Add("EnableMouseWheel", new XmlBoolFormatter("EnableMouseWheel", false, false));
			PropFormatters.Add("EnableCursorKeys", new XmlBoolFormatter("EnableCursorKeys", false, false));
			PropFormatters.Add("FlatAppearance", new FlatAppearanceFormatter("FlatAppearance"));	
			PropFormatters.Add("FlatStyle", new FlatStyleFormatter());
			PropFormatters.Add("Filter", new FilterFormatter());
			PropFormatters.Add("FilterIndex", new FilterIndexFormatter());
			PropFormatters.Add("Folder", new FolderFormatter());
			PropFormatters.Add("Font", new XmlFontFormatter("NativeFont"));
			PropFormatters.Add("ForeColor", new XmlColorFormatter("ForeColor")); 
			PropFormatters.Add("Format", new FormatFormatter());
			PropFormatters.Add("GridColor", new XmlColorFormatter("GridColor"));
			PropFormatters.Add("HelpKwd", new HelpKwdFormatter());
			PropFormatters.Add("ImageAlign", new ImageAlignFormatter()); 
			PropFormatters.Add("Increment", new IncrementFormatter());
			PropFormatters.Add("Include", new XmlGlobalFormatter("Include", true)); 
			PropFormatters.Add("InitialProcInst", new InitialProcInstFormatter());
			PropFormatters.Add("InitialDir", new InitialDirFormatter());
			PropFormatters.Add("InitialFileName", new InitialFileNameFormatter());
			PropFormatters.Add("InitItemList", new XmlBoolFormatter("InitItemList", false, false));
			PropFormatters.Add("InputPatternType", new InputPatternTypeFormatter());
			PropFormatters.Add("LabelWidth", new LabelWidthFormatter());
			PropFormatters.Add("LabelBackColor", new XmlColorFormatter("LabelBackColor"));
			PropFormatters.Add("LabelForeColor", new XmlColorFormatter("LabelForeColor"));
			PropFormatters.Add("LanguageText", new XmlLanTextFormatter("Text"));
			PropFormatters.Add("LabelFont", new XmlFontFormatter("LabelFont"));
			PropFormatters.Add("LabelBold", new XmlBoolFormatter("LabelBold", false, true));
			PropFormatters.Add("LabelText", new XmlLanTextFormatter("LabelText"));
			PropFormatters.Add("LabelTextAlign", new TextAlignFormatter("LabelTextAlign"));
			PropFormatters.Add("Location", new LocationFormatter());
			PropFormatters.Add("Maximum", new XmlGlobalFormatter("Maximum"));
			PropFormatters.Add("MaxDropDownItems", new MaxDropDownItemsFormatter());
			PropFormatters.Add("Minimum", new XmlGlobalFormatter("Minimum"));
			PropFormatters.Add("Multiline", new XmlBoolFormatter("Multiline", false));
			PropFormatters.Add("MultiSelect", new XmlBoolFormatter("MultiSelect", false, true));
			PropFormatters.Add("Nominal", new XmlGlobalFormatter("Nominal"));
			PropFormatters.Add("OnlyUppercase", new XmlBoolFormatter("OnlyUppercase", false, false));
			PropFormatters.Add("Orientation", new OrientationFormatter());
			PropFormatters.Add("Padding", new PaddingFormatter());
			PropFormatters.Add("ParseValue", new XmlBoolFormatter("ParseValue", true, false));
			PropFormatters.Add("PasswordChar", new PasswordCharFormatter());
			PropFormatters.Add("Picture", new XmlGlobalFormatter("Picture", true));
			PropFormatters.Add("PictureChecked", new XmlGlobalFormatter("PictureChecked", true));
			PropFormatters.Add("PictureSize", new PictureSizeFormatter());
			PropFormatters.Add("PictureAlign", new PictureAlignFormatter());
			PropFormatters.Add("ProcInst", new ProcInstFormatter());
			PropFormatters.Add("QdsName", new XmlGlobalFormatter("QdsName", true));
			PropFormatters.Add("ReadOnly", new XmlBoolFormatter("ReadOnly", false, true));
			PropFormatters.Add("ReloadItemList", new XmlBoolFormatter("ReloadItemList", false, false));
			PropFormatters.Add("Remarks", new XmlLanTextFormatter("Remarks"));
			PropFormatters.Add("RemarksColor", new XmlColorFormatter("RemarksColor"));
			PropFormatters.Add("RemarksFont", new XmlFontFormatter("RemarksFont"));
			PropFormatters.Add("RootFolder", new XmlEnumFormatter("RootFolder", typeof(Environment.SpecialFolder), "MyComputer")); 
			PropFormatters.Add("Rows", new XmlGlobalAttributeFormatter("Rows"));
			PropFormatters.Add("SaveBox", new SaveBoxFormatter());
			PropFormatters.Add("ScrollBars", new ScrollBarsFormatter());
			PropFormatters.Add("SelectedPath", new SelectedPathFormatter());
			PropFormatters.Add("Size", new XmlSizeFormatter("Size"));
			PropFormatters.Add("SizeMode", new XmlEnumFormatter("SizeMode", typeof(PictureBoxSizeMode)));
			PropFormatters.Add("ShowNewFolderButton", new ShowNewFolderButtonFormatter());
			PropFormatters.Add("ShowUpDown", new ShowUpDownFormatter());
			PropFormatters.Add("ShowValueMbr", new XmlBoolFormatter("ShowValueMbr", false, false));
			PropFormatters.Add("Source", new SourceFormatter());
			PropFormatters.Add("SvgSize", new SvgSizeFormatter());
			PropFormatters.Add("TabIndex", new TabIndexFormatter()); 
			PropFormatters.Add("TabLabel", new XmlLanTextFormatter("TabLabel"));
			PropFormatters.Add("TableStyle", new XmlEnumFormatter("TableStyle",typeof(CyveRio.DsgControls.DsgTableStyle)));
			PropFormatters.Add("TabStop", new TabStopFormatter());
			PropFormatters.Add("TermAction", new XmlGlobalFormatter("TermAction", true));
			PropFormatters.Add("TextAlign", new TextAlignFormatter("TextAlign"));
			PropFormatters.Add("TextBackColor", new XmlColorFormatter("TextBackColor"));
			PropFormatters.Add("TextForeColor", new XmlColorFormatter("TextForeColor"));
			PropFormatters.Add("TextFont", new XmlFontFormatter("TextFont"));
			PropFormatters.Add("TolUpper", new XmlGlobalFormatter("TolUpper"));
			PropFormatters.Add("TolLower", new XmlGlobalFormatter("TolLower"));
			PropFormatters.Add("ToolTipText", new XmlLanTextFormatter("ToolTipText"));
			PropFormatters.Add("Units", new UnitsFormatter());
			PropFormatters.Add("Url", new UrlFormatter());
			PropFormatters.Add("Visible", new VisibleFormatter());
			PropFormatters.Add("Value", new XmlGlobalFormatter("Value"));
			PropFormatters.Add("ValueColor", new XmlColorFormatter("ValueColor"));
			PropFormatters.Add("ValueFont", new XmlFontFormatter("ValueFont"));
			PropFormatters.Add("ValMinimum", new XmlGlobalFormatter("ValMinimum"));
			PropFormatters.Add("ValMaximum", new XmlGlobalFormatter("ValMaximum"));
			PropFormatters.Add("ValNominal", new XmlGlobalFormatter("ValNominal"));
			PropFormatters.Add("VerifyProcInst", new VerifyProcInstFormatter());
			PropFormatters.Add("WarnValue", new XmlGlobalFormatter("WarnValue"));
			PropFormatters.Add("WordWrap", new XmlBoolFormatter("WordWrap", true, false)); 
			PropFormatters.Add("XmlObj", new XmlGlobalFormatter("XmlObj", true)); 
			
			PropFormatters.Add("XpoName", new XpoNameFormatter());
			PropFormatters.Add("XpoNameResolution", new XmlBoolFormatter("XpoNameResolution", false, false));
			PropFormatters.Add("TextTickStyle", new XmlEnumFormatter("TextTickStyle",typeof(TickStyle)));
			PropFormatters.Add("TickStyle", new XmlEnumFormatter("TickStyle",typeof(TickStyle)));
			PropFormatters.Add("TickColor", new XmlColorFormatter("TickColor"));
			PropFormatters.Add("TickLength", new XmlGlobalFormatter("TickLength"));
			PropFormatters.Add("TickFrequency", new XmlGlobalFormatter("TickFrequency"));
			PropFormatters.Add("TrackerColor", new XmlColorFormatter("TrackerColor"));
			PropFormatters.Add("TrackerSize", new XmlSizeFormatter("TrackerSize"));
			PropFormatters.Add("TrackLineHeight", new XmlGlobalFormatter("TrackLineHeight"));
			PropFormatters.Add("TrackLineColor", new XmlColorFormatter("TrackLineColor"));

			PropFormatters.Add("IndentHeight", new XmlGlobalFormatter("IndentHeight"));
			PropFormatters.Add("IndentWidth", new XmlGlobalFormatter("IndentWidth"));

			PropFormatters.Add("MenuCmd", new XmlGlobalFormatter("MenuCmd"));
			PropFormatters.Add("MenuPrc", new XmlGlobalFormatter("MenuPrc"));
			PropFormatters.Add("MenuEHlp", new XmlGlobalFormatter("MenuEHlp"));
			PropFormatters.Add("MenuObj", new XmlGlobalFormatter("MenuObj"));
			PropFormatters.Add("MenuObjXS", new XSTypeFormatter());
			PropFormatters.Add("MenuFmt1", new XmlGlobalFormatter("MenuFmt1"));
			PropFormatters.Add("MenuFmt2", new XmlGlobalFormatter("MenuFmt2"));
			PropFormatters.Add("MenuHlp", new XmlGlobalFormatter("MenuHlp"));
			PropFormatters.Add("MenuErr", new XmlGlobalFormatter("MenuErr"));
			PropFormatters.Add("MenuErrCtl", new XmlGlobalFormatter("MenuErrCtl"));

			PropFormatters.Add("FlatAppearanceButton", new FlatAppearanceFormatter("FlatAppearanceButton"));	
			PropFormatters.Add("FlatAppearanceText", new FlatAppearanceFormatter("FlatAppearanceText"));	

			PropFormatters.Add("ShowActiveMarker", new XmlBoolFormatter("ShowActiveMarker", true));	

			PropFormatters.Add("AutoSizeColumnsMode", new XmlEnumFormatter("AutoSizeColumnsMode",typeof(DataGridViewAutoSizeColumnsMode)));
			PropFormatters.Add("AutoSizeRowsMode", new XmlEnumFormatter("AutoSizeRowsMode",typeof(DataGridViewAutoSizeRowsMode)));
			PropFormatters.Add("AllowUserToAddRows", new XmlBoolFormatter("AllowUserToAddRows",false,true));
			PropFormatters.Add("AllowUserToDeleteRows", new XmlBoolFormatter("AllowUserToDeleteRows",false,true));
			PropFormatters.Add("AllowUserToOrderColumns", new XmlBoolFormatter("AllowUserToOrderColumns",false,true));
			PropFormatters.Add("AllowUserToResizeColumns", new XmlBoolFormatter("AllowUserToResizeColumns",true,true)); 
			PropFormatters.Add("AllowUserToResizeRows", new XmlBoolFormatter("AllowUserToResizeRows",false,true));
			PropFormatters.Add("CellBorderStyle", new XmlEnumFormatter("CellBorderStyle",typeof(DataGridViewCellBorderStyle)));
			PropFormatters.Add("ColumnHeadersBorderStyle", new XmlEnumFormatter("ColumnHeadersBorderStyle",typeof(DataGridViewHeaderBorderStyle)));
			PropFormatters.Add("ColumnHeadersDefaultCellStyle", new CellStyleFormatter("ColumnHeadersDefaultCellStyle"));
			PropFormatters.Add("ColumnHeadersHeight", new XmlGlobalFormatter("ColumnHeadersHeight"));
			PropFormatters.Add("ColumnHeadersHeightSizeMode", new XmlEnumFormatter("ColumnHeadersHeightSizeMode",typeof(DataGridViewColumnHeadersHeightSizeMode)));
			PropFormatters.Add("ColumnHeadersVisible", new XmlBoolFormatter("ColumnHeadersVisible",true,false));
			PropFormatters.Add("RowHeadersBorderStyle", new XmlEnumFormatter("RowHeadersBorderStyle",typeof(DataGridViewHeaderBorderStyle)));
			PropFormatters.Add("RowHeadersDefaultCellStyle", new CellStyleFormatter("RowHeadersDefaultCellStyle"));
			PropFormatters.Add("RowHeadersWidth", new XmlGlobalFormatter("RowHeadersWidth"));
			PropFormatters.Add("RowHeadersWidthSizeMode", new XmlEnumFormatter("RowHeadersWidthSizeMode",typeof(DataGridViewRowHeadersWidthSizeMode)));
			PropFormatters.Add("RowHeadersVisible", new XmlBoolFormatter("RowHeadersVisible",true,false));
			PropFormatters.Add("DefaultCellStyle", new CellStyleFormatter("DefaultCellStyle"));
			PropFormatters.Add("AlternatingRowsDefaultCellStyle", new CellStyleFormatter("AlternatingRowsDefaultCellStyle"));

			PropFormatters.Add("EditMode", new XmlEnumFormatter("EditMode",typeof(DataGridViewEditMode)));
			PropFormatters.Add("SelectionMode", new XmlEnumFormatter("SelectionMode",typeof(CyveRio.DsgControls.TableSelectionMode)));

			PropFormatters.Add("StandardTab", new XmlBoolFormatter("StandardTab",true,false));

			PropFormatters.Add("CaptionHeight", new XmlGlobalFormatter("CaptionHeight"));
			PropFormatters.Add("CaptionText", new XmlLanTextFormatter("CaptionText"));
			PropFormatters.Add("CaptionTextAlign", new TextAlignFormatter("CaptionTextAlign"));
			
			PropFormatters.Add("CaptionForeColor", new XmlColorContainerFormatter("CaptionForeColor"));
			PropFormatters.Add("CaptionBackColor", new XmlColorContainerFormatter("CaptionBackColor"));
			PropFormatters.Add("CaptionFont", new XmlFontFormatter("CaptionFont"));

			}


		/// <summary>
		/// Shift in pixels applied to both X and Y of each top-level object after CreateObjects.
		/// WriteObjects resets it to 0, so a value set before a write is discarded.
		/// </summary>
		private int offset;
		public int Offset
		{
			set { offset = value; }
			get { return offset;  }
		}

		// serialize selected objects
		public XmlNode WriteSelectedObjects()
		{			
			// The selection goes through the same WriteObjects path as a full write, so children
			// of a selected control are written nested under it even when they are not selected
			// themselves.
			ISelectionService selSvc = host.GetService(typeof(ISelectionService)) as ISelectionService;
			ICollection c = selSvc.GetSelectedComponents();
			return WriteObjects(c);
		}		

		// serialize all objects
		public XmlDocument WriteAllObjects()
		{
			// Components includes nested controls as well; the tracking list in WriteObjects keeps
			// a child already written inside its parent from appearing again at root level, but
			// only when the parent comes first in the collection.
			ICollection c = host.Container.Components;
			return WriteObjects(c);
		}		

		// serializes a collection of objects (Selected Objects or All objects)
		// If an object has been serialized once, it's not serialized again.
		// Returns an XMLDocument wich can be displayed as XMLText.
        public XmlDocument WriteObjects(ICollection col)
		{
			// Shared with every WriteDialogRec call, so an object written as a nested child is
			// skipped when the loop reaches it later. Example: for [Panel1, Button1] with Button1
			// inside Panel1, Button1 appears only under Panel1; for [Button1, Panel1] it appears
			// at root and Panel1 is written without it.
			ArrayList serializedObjects = new ArrayList();
			XmlDocument xDoc = new XmlDocument();
			// Each written control becomes a child of this single Root element, and the loaders
			// iterate the document element's children in the same way.
			XmlNode document = xDoc.AppendChild(xDoc.CreateElement("Root")); 
			Offset = 0;	

			foreach (object o in col) 
				{
				Type t = o.GetType();
				// string[] items are skipped outright. Any other item must be a Control, because
				// WriteDialogRec casts it unchecked, and it is written only if it implements
				// IDialog.
				if ((t != typeof(string[])) && (!serializedObjects.Contains(o)))
					{
					XmlNode control = WriteDialogRec(xDoc, o, serializedObjects); // serialize recursively
					// Null means the object is not an IDialog, so nothing is appended for it.
					if (control != null)

						{
						document.AppendChild(control);
						}
					}
			}

			return xDoc; // return the XmlDocument
		}

		/// <summary>			
		/// Serializing a root control (Dialog or Panel)
		///	serializes a root control recursively
		/// </summary>
		public XmlNode WriteDialogRec(XmlDocument xd, object o, ArrayList serializedObjects)
		{ 	
			// A caller outside WriteObjects may pass null; the fresh list then guards only this
			// one subtree against duplicates.
			if (serializedObjects == null)
				serializedObjects = new ArrayList();
			// A control that is not an IDialog yields null, and so does its whole subtree, since
			// the recursion into children happens only further down.
			Control c = (Control) o; 
			IDialog iDlg = c as IDialog;
			if (iDlg == null) return null;			

			Type t  = c.GetType(); // Type, e.g. Dialog or Compute or ...
			
			// The element name is the runtime class name without its namespace. CreateObjectsRec
			// prefixes RalreRix.QControls.Dialog. when reading, so only types from that namespace
			// load back.
			XmlElement ctl = xd.CreateElement(t.Name);

			// get all the properties of the control
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(c);
			// Sorting by name makes the formatters run in a fixed alphabetical order, so output
			// does not depend on descriptor order.
			ArrayList pdl = new ArrayList(pdc); 
			pdl.Sort(new AlphaSorter());

			// get the list of common and other necessary properties for this dialog type
			// defined within the dialog type ("interface").
			ArrayList l;
			// RefList names the properties this dialog type writes; a property outside it is
			// ignored even when a formatter exists for it.
			if (iDlg != null) 
					l = iDlg.RefList;
			else
				{
					l = new ArrayList();
					foreach(PropertyDescriptor pd1 in pdc)
						{
							l.Add(pd1.Name);
						}
				}
			// set the properties but only those in the list
			foreach (PropertyDescriptor pd in pdl) 
			{
				if (l.Contains(pd.Name))		
					{
						// A listed property with no table entry is silently skipped.
						object fo = PropFormatters[pd.Name]; 
						if (fo != null) 
						{
							IPropertyFormatter ipf = fo as IPropertyFormatter;
							ipf.Format(ctl, pd, c);
						}
					}
			}

			if (iDlg != null)
			{
				// For a local binding, BindTo writes itself into ctl, and the reader looks for a
				// BindTo child element to restore it. A global binding stores only its name as a
				// BindTo attribute, and a null or empty name writes no attribute at all.
				if (iDlg.BindTo != null) 
				{
					if (iDlg.BindTo.BindToTyp == BindToTyp.LocalBinding)
					{
						iDlg.BindTo.Format(ctl);
					}
					else if (iDlg.BindTo.BindToTyp == BindToTyp.GlobalBinding)
					{
						String bindName = iDlg.BindTo.BindName;
						if (bindName != null) 
						{
							if (bindName.Length > 0)
							{
								ctl.SetAttribute ("BindTo", bindName);
							}
						}
					}
				}
			}

			// Recorded before the children are visited, so later entries of the outer collection
			// that point to this control are skipped.
			serializedObjects.Add(o); 
		
			// serialize children
			Control.ControlCollection cc = c.Controls;
			
			// Only direct children implementing IDialog are recursed into; a child that is not an
			// IDialog hides its entire subtree from the output.
			foreach (Control child in cc) 
			{
					if (child != null)
					{
						iDlg = child as IDialog;
						if (iDlg != null && !serializedObjects.Contains(child))
						{
							XmlNode childElem = WriteDialogRec(xd, child, serializedObjects); 
							if (childElem != null)
							{
								ctl.AppendChild(childElem);
							}
						}
					}
			}

			return ctl; // return my XmlNode 
		}

		// debugging
		// Inspects an object of Typ ArrayList, displays the list
		private void Show(object o) 
		{
			// Debug helper that joins the items' ToString values with newlines and shows them in a
			// message box; an argument that is not a collection shows nothing.
			ICollection ico = o as ICollection; 
			if (ico != null)
			{
				string text = "";
				foreach (Object x in ico) 
				{
					text = text + x.ToString() + "\n";
				}

				MessageBox.Show(text);
			}
		}

		// gets a name (e.g. "Dialog.Panel1"
		private static string GetDsgName(XmlNode xn) 
		{
			// Falls back to the literal string DsgName when the attribute is absent or the node
			// has no attributes. CreateObjectsRec passes the result to host.CreateComponent as the
			// component name.
			string result = "DsgName";
			if (xn.Attributes.Count > 0) {
				XmlNode dsgNode = xn.Attributes.GetNamedItem("DsgName");
				if (dsgNode != null) {
					string r = dsgNode.Value;
					if (r != null) {
						result = r;
					}
				}
			}
			return result; 
		}

		/// <summary>
		/// Returns the Include attribute's value, or null when there is no such attribute:
		/// GetNamedItem then returns null, and the resulting exception is swallowed by the empty
		/// catch.
		/// </summary>
		private static string GetInclude(XmlNode xn) 
		{
			string result = null;
			
			try {
				result = xn.Attributes.GetNamedItem("Include").Value; 
			}
			catch {
			}

			return result; 
		}

		// converts an xml document into a dialog
		public void CreateObjects(string xml)
		{
			StringReader sr = new StringReader(xml);
			XmlDocument xDoc = new XmlDocument();
			// With no resolver, Load does not fetch any external DTD or entity that the text
			// refers to.
			xDoc.XmlResolver = null; // suppress resolving of schema
			xDoc.Load(sr);
			CreateObjects(xDoc);
		}

		// converts an xml document into a dialog
		public void CreateObjects(XmlDocument xDoc)
		{
			// The document element's children are the top-level control elements; its DialogInfo
			// child holds the named definitions that global BindTo attributes point to.
			XmlNode dialog = xDoc.DocumentElement;
			XmlNode dialogInfo = xDoc.DocumentElement.SelectSingleNode("DialogInfo");
			XmlNodeList itemList = xDoc.DocumentElement.SelectNodes("ItemList");

			Control parent;
			// With a host, top-level objects go under the designer's root component; otherwise
			// they go under baseControl. With neither, nothing is loaded.
			if (host != null) {
				parent = host.RootComponent as Control;
			}
			else			
			if (baseControl != null)
			{
				parent = baseControl; 
			}
			else {
				return; 
			}

			// The returned list is oTS itself and holds only the top-level objects, so the offset
			// below moves them while nested controls keep positions relative to their parents.
			ArrayList newObjects = CreateObjectsRec((XmlElement) dialog, (XmlElement) dialogInfo, true, parent, 0); 

			// Example: with offset 8, a control at (10, 20) moves to (18, 28).
			if (offset != 0)
			{
				foreach (Control c in newObjects)
				{
					Point p = c.Location;
					p.X += offset;
					p.Y += offset;
					c.Location = p;
				}
			}

			// The copy keeps oTS in XML order for the selection below. Each BringToFront puts a
			// control above its siblings, so walking backwards leaves the first element topmost:
			// for [A, B, C] the calls run C, B, A, and A ends in front.
			ArrayList zOrder = new ArrayList(newObjects);
			zOrder.Reverse();
			foreach (Control c in zOrder)
			{
				c.BringToFront();
			}
			
			if (host != null)
				{
				ISelectionService selSvc = host.GetService(typeof(ISelectionService)) as ISelectionService;
				if (selSvc != null)
					{
					// Replaces any existing designer selection with the newly created top-level
					// objects.
					selSvc.SetSelectedComponents(newObjects, SelectionTypes.Replace);
					}
				}
		}

		// creates objects recursively. level = 0: Dialog
		private ArrayList CreateObjectsRec(XmlElement dialog, XmlElement dialogInfo, bool suspend, Control parent, int level)
		{
			// The top call passes 0, so only that call runs at level 1 and resets oTS; nested
			// calls pass their level on, and their return values are ignored.
			level++;
			if (level == 1) oTS = new ArrayList();

			foreach(XmlNode n in dialog)
			{
				// Type.GetType with a name that is not assembly-qualified searches only the
				// calling assembly and mscorlib. Elements with no matching type there, such as
				// DialogInfo or BindTo, yield null and are skipped along with their subtrees.
				Type newType = Type.GetType("RalreRix.QControls.Dialog." + n.Name);
				if (newType != null)
				{

					object newObject = newType.Assembly.CreateInstance(newType.FullName);

					// With a host, the object is replaced by a designer-created component of the
					// same type, named from DsgName, and the first instance is dropped. Without a
					// host the plain instance is used.
					if (newObject is IComponent)
						{
						if (host != null)
							{
							newObject = host.CreateComponent(newObject.GetType(), GetDsgName(n));
							}
						}

					// Only top-level objects are recorded, which limits the offset, z-order and
					// selection steps in CreateObjects to them.
					if (level == 1)
					   {
						  	oTS.Add(newObject);
					   } 

					// Layout of a container is suspended while its properties and binding are
					// applied, and resumed before its children are created. The recursive call
					// always passes true, so this holds at every depth.
					bool sus = false;
					if (suspend) 
						if (newObject is ContainerControl) // suspend Layout for new objects
						{
							sus = true;
							((Control) newObject).SuspendLayout();
						}

					// c is the control that children are attached to; for a Dialog loaded with a
					// baseControl it is the base control rather than newObject.
					Control c = SetUpObject(newObject, n, parent); 

					// bindTo
					IDialog iDlg = newObject as IDialog;
					// A fresh BindTo is made for every object and assigned whether or not the XML
					// describes a binding.
					BindTo bTo = new BindTo(newType);
					XmlNode bindToNode = n.SelectSingleNode("BindTo");
					if (bindToNode != null) 
					{
						bTo.BindToTyp = BindToTyp.LocalBinding;
						bTo.Parse(bindToNode);
					}
					else
					{
						// get globalBindTo
						string bindName = null;
						// Any failure while reading the attribute leaves bindName null, which
						// means no global binding.
						try {
							XmlNode bindNameNode = n.Attributes.GetNamedItem("BindTo"); 
							if (bindNameNode != null) {
								bindName = bindNameNode.Value;
							}
						} 
						catch {
						}
						if (bindName != null)
						{
							if (bindName.Length > 0)
							{
								bTo.BindToTyp = BindToTyp.GlobalBinding;
								bTo.BindName = bindName;
								if (dialogInfo != null)
								{
									// bindName is used as an XPath expression relative to
									// DialogInfo, so it must be a valid element name. When no
									// definition is found, the BindTo keeps only its type and
									// name.
									bindToNode = dialogInfo.SelectSingleNode(bindName);
									if (bindToNode != null)
									{
										bTo.Parse(bindToNode);
									}
								}
							}
						}
					}
					// iDlg is used without a null check, so every type resolved above has to
					// implement IDialog.
					iDlg.BindTo = bTo; 
					// end bindTo

					Control cc = newObject as Control;
					if (cc != null) 
					if (sus) cc.ResumeLayout(false); // resume Layout false because anchors and docking must be inactive because when loading a dialog the positioning is finished.

					// Children are created with c as parent, so a Dialog's children land directly
					// in the base control when one is set.
					CreateObjectsRec((XmlElement) n, dialogInfo, true, c, level); // recursion		
				}
			} // end foreach (XmlNode n in dialog)

			return oTS; // returns very first ObjectTable (can be used for bringToFront etc.)
								
		}

		// take new object, check for IDialog interface -> build new special object else build simple control
		private Control SetUpObject(object newObject, XmlNode objectNode, Control parent)
		{
			// A Dialog is never added to parent. With a baseControl, its properties are applied to
			// parent instead; with only a host, the Dialog instance stays unparented.
			IDialog iDlg = newObject as IDialog;
			Control nObject = newObject as Control;
			if (parent != null) 
				{
				if (nObject.GetType() != typeof(RalreRix.QControls.Dialog.Dialog))
					parent.Controls.Add(nObject);
				else if (baseControl != null)
					nObject = parent;
				}

			// Properties are parsed in descriptor order, not alphabetically. The RefList comes
			// from newObject even when nObject has been replaced by the base control.
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(nObject);
			ArrayList l = iDlg.RefList;
			foreach (PropertyDescriptor pd in pdc) 
			{
				if (l.Contains(pd.Name))		
				{					
					object fo = PropFormatters[pd.Name]; // obtain the corresponding formatter

					if (fo != null) 
						{
						IPropertyFormatter ipf = fo as IPropertyFormatter;
						ipf.Parse(objectNode, pd, nObject);  // format the property
						}
				}
			}
			return nObject;
		}	

		// converts an xml document into a dialog taking only the controls (no dialogInfo, panelInfo, etc.)
		public void CreateControls(XmlDocument xDoc)
		{
			// Unlike CreateObjects, this always parents to baseControl. It creates no designer
			// components, applies no offset or selection, and reads no BindTo.
			XmlNode dialog = xDoc.DocumentElement;
			XmlNode dialogInfo = xDoc.DocumentElement.SelectSingleNode("DialogInfo");
			XmlNodeList itemList = xDoc.DocumentElement.SelectNodes("ItemList");

			// If baseControl is null, the controls are created without a parent.
			Control parent = baseControl; 

		 	ArrayList newObjects = 
				CreateControlsRec((XmlElement) dialog, 
								  (XmlElement) dialogInfo, 
								  true, 
								  parent, 
								  0); 

			// This is the same reverse BringToFront pass as in CreateObjects, leaving the first
			// top-level element in front.
			ArrayList zOrder = new ArrayList(newObjects);
			zOrder.Reverse();
			foreach (Control c in zOrder) {
				c.BringToFront();
			}
			
		}

		// creates the controls recursively. level = 0: Dialog
		// Critical: the formatting of dialogInfo gets lost. Only the controls remain.
		private ArrayList CreateControlsRec(XmlElement dialog, XmlElement dialogInfo, bool suspend, Control parent, int level)
		{
			level++;
			// As in CreateObjectsRec, only the outermost call resets oTS, and only top-level
			// objects end up in it.
			if (level == 1) oTS = new ArrayList();

			foreach(XmlNode n in dialog)
			{
				Type newType = Type.GetType("RalreRix.QControls.Dialog." + n.Name);
				if (newType != null)
				{
					
					object newObject = null;
					// A Dialog element is loaded into a Panel from the same assembly instead of a
					// new Dialog; all other elements create their own type.
					if (newType == typeof(RalreRix.QControls.Dialog.Dialog))
					{
						newObject = newType.Assembly.CreateInstance("RalreRix.QControls.Dialog.Panel");
					}
					else
					{
						newObject = newType.Assembly.CreateInstance(newType.FullName);
					}

					bool sus = false;
					if (suspend) 
						if (newObject is ContainerControl) // suspend Layout for new objects
						{
							sus = true;
							((Control) newObject).SuspendLayout();
						}

					Control c = SetUpControl(newObject, n, parent); 

					// The cast is safe only because sus is set only for ContainerControl
					// instances.
					if (sus) ((Control) newObject ).ResumeLayout(false); // resume Layout false because anchors and docking must be inactive because when loading a dialog the positioning is finished.

					CreateControlsRec((XmlElement) n, dialogInfo, true, c, level); // recursion		
				}
			} // end foreach (XmlNode n in dialog)

			return oTS; // returns very first ObjectTable (can be used for bringToFront etc.)
								
		}


		// take new object and handle as a neutral Control
		private Control SetUpControl(object newObject, XmlNode objectNode, Control parent)
		{
			IDialog iDlg = newObject as IDialog;
			Control nObject = newObject as Control;
			// Unlike SetUpObject, every object, including a Panel made from a Dialog element, is
			// added to the parent when there is one.
			if (parent != null) parent.Controls.Add(nObject);

			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(nObject);
			ArrayList l = iDlg.RefList;
			foreach (PropertyDescriptor pd in pdc) 
			{
				if (l.Contains(pd.Name))		
				{					
					object fo = PropFormatters[pd.Name]; // obtain the corresponding formatter

					if (fo != null) 
						{
						IPropertyFormatter ipf = fo as IPropertyFormatter;
						ipf.Parse(objectNode, pd, nObject);  // format the property
						}

					// Since no host names these controls, the DsgName attribute is also stored in
					// Tag. This runs only when DsgName is in RefList, and a missing attribute
					// leaves Tag unchanged.
					if (pd.Name == "DsgName") 
						{
						String name = null;
						try {
							name = objectNode.Attributes.GetNamedItem("DsgName").Value;
						}
						catch { }
						if (name != null) {
							nObject.Tag = name;
						}
						}
				}
			}
			return nObject;
		}	

		/// <summary>
		/// Orders PropertyDescriptors by Name for the ArrayList.Sort call in WriteDialogRec.
		/// </summary>
		private class AlphaSorter : IComparer
		{
			public int Compare(object x, object y)
			{
				PropertyDescriptor px = x as PropertyDescriptor;
				PropertyDescriptor py = y as PropertyDescriptor;				
				// String.CompareTo compares with the current culture's rules, not ordinally. Both
				// arguments must be PropertyDescriptors, since a failed cast yields null here.
				return px.Name.CompareTo(py.Name);
			}
		}
	}

	
}
