/*
 * An abstract tab page that shows one database object either in its design editor or as XML text,
 * and keeps a dirty flag for it. The constructor stacks the editor and a hidden CodeEditor, both
 * filling the page. Toolbar clicks swap the two views: the object is serialized with GetXml on the
 * way to code and the text is parsed back through SetXml on the way to design. Dirty is set from
 * the editors' DirtyChanged events and from edits in the shared property grid, and every set
 * refreshes the title with a trailing asterisk. Subclasses wrap the QPrescript, QKey, colour-table
 * and free-XML editors.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using RalreRix.Editors;
using RalreRix.QControls;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
	/// <summary>
	/// Page of one database object with a design editor and a code view of its XML (as
	/// ItemListPage): tbbCode shows the XML, tbbDesign reads it back into the editor.
	/// </summary>
	public abstract class XmlObjectPage : CyveRio.MagicLibrary.Controls.TabPage, IEditPage
	{
		public delegate void DirtyChangeHandler(bool dirty);
		public event DirtyChangeHandler DirtyChanged;

		/// <summary>
		/// Owner of the shared views (property grid, tools, design view) that this page hides,
		/// refreshes and switches toolbars on.
		/// </summary>
		protected Designer designer;
		private CodeEditor codeEditor;
		/// <summary>
		/// Toolbar name to restore when leaving the code view, such as tbItemListDesign.
		/// </summary>
		private string designToolbar;
		/// <summary>
		/// True while the XML text view is shown.
		/// </summary>
		private bool code;
		private bool dirty;

		protected XmlObjectPage(Designer d, string name, Control editor, string designToolbar) : base(name)
		{
			designer = d;
			this.designToolbar = designToolbar;
			// The property grid is shared by all pages, so Dispose removes this handler again. The
			// new delegate created there equals this one because it has the same target and
			// method.
			designer.ViewProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);
			editor.Dock = DockStyle.Fill;
			Controls.Add(editor);
			codeEditor = new CodeEditor("xml");
			// Added hidden; ShowCode brings it to the front over the editor.
			codeEditor.Visible = false;
			codeEditor.Dock = DockStyle.Fill;
			codeEditor.BorderStyle = BorderStyle.None;
			Controls.Add(codeEditor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && designer != null)
				designer.ViewProperties.PropertyValueChanged -= new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);
			base.Dispose(disposing);
		}

		public abstract XmlDocument GetXml();
		public abstract string GetQdsName();
		/// <summary>Puts the object read from the code view into the editor.</summary>
		protected abstract void SetXml(XmlDocument xmlDoc);

		public bool Code { get { return code; } }

		public bool Dirty
		{
			get { return dirty; }
			set
			{
				// DirtyChanged fires only on a real change, but the title is refreshed on every
				// set.
				if (dirty != value)
				{
					dirty = value;
					if (DirtyChanged != null) DirtyChanged(dirty);
				}
				SetTitle(dirty);
			}
		}

		public void SetTitle(bool dirty)
		{
			string name = GetQdsName();
			// A null name leaves the title alone; otherwise a name such as Key1 becomes Key1*
			// while dirty.
			if (name != null)
				Title = dirty ? name + "*" : name;
		}

		public void ToolbarButtonClicked(object sender, ToolBarButtonClickEventArgs e, IEditPage page)
		{
			// Tags without a case here, such as tbbSep or buttons of other toolbars, are ignored.
			switch (e.Button.Tag.ToString())
			{
				case "tbbCode":
					ShowCode();
					break;
				case "tbbDesign":
					ShowDesign();
					break;
				case "tbbComment":
					codeEditor.CommentSelection(true);
					break;
				case "tbbUncomment":
					codeEditor.CommentSelection(false);
					break;
			}
		}

		void ShowCode()
		{
			code = true;
			designer.Tools.Visible = false;
			StringWriter sw = new StringWriter();
			// The text is the object as GetXml builds it at this moment, so unsaved changes from
			// the editor appear in it.
			GetXml().Save(sw);
			codeEditor.Text = sw.ToString();
			codeEditor.Visible = true;
			// This handler stays attached until ShowDesign succeeds, so edits to the text mark the
			// page dirty.
			codeEditor.DirtyChanged += new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
			codeEditor.BringToFront();
			designer.ViewDesign.SetToolbar("tbXmlEdit");
		}

		void ShowDesign()
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, Load fetches no external DTDs or entities that the typed text
			// refers to.
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load(new StringReader(codeEditor.Text));
				// SetXml runs before the view is switched, so text that is not well-formed XML
				// leaves the page in code view with the text kept and only a message shown.
				SetXml(xmlDoc);
				codeEditor.DirtyChanged -= new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
				codeEditor.Visible = false;
				code = false;
				designer.Tools.Visible = true;
				designer.ViewProperties.PropertyGrid.Refresh();
				designer.ViewDesign.SetToolbar(designToolbar);
			}
			catch (XmlException)
			{
				MessageBox.Show(Util.GetLng("XML not valid"));
			}
			// Runs after both outcomes, so the title matches the dirty flag on either path.
			SetTitle(dirty);
		}

		private void DirtyHasChanged(bool d) { Dirty = d; }

		void ViewProperties_PropertyValueChanged(object sender, EventArgs e)
		{
			// Every open page hears the shared grid, but only the visible page placed in a parent
			// marks itself dirty.
			if (Parent != null && Visible) Dirty = true;
		}
	}

	/// <summary>A QPrescript in its table editor.</summary>
	public class QPrescriptPage : XmlObjectPage
	{
		private EditQPrescript ucEdit;

		/// <summary>
		/// The private constructor lets the same EditQPrescript instance reach both the base
		/// constructor and the ucEdit field.
		/// </summary>
		public QPrescriptPage(Designer d, string name) : this(d, name, new EditQPrescript(0)) {}

		private QPrescriptPage(Designer d, string name, EditQPrescript edit) : base(d, name, edit, "tbItemListDesign")
		{
			ucEdit = edit;
			ucEdit.DirtyChanged += new EditQPrescript.DirtyChangeHandler(d1 => Dirty = d1);
		}

		/// <summary>The object as loaded or last read from the grid (GetXml reads the grid).</summary>
		public QPrescript QPrescript
		{
			get { return ucEdit.GetQPrescript(); }
			set { ucEdit.QPrescript = value; }
		}

		public QPrescript GetQPrescript() { return ucEdit.GetQPrescript(); }

		public override XmlDocument GetXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			// The object is wrapped in a Root element. SetXml looks for QPrescript under the
			// document element, so text edited in the code view must keep that wrapper.
			xmlDoc.AppendChild(xmlDoc.CreateElement("Root"));
			ucEdit.QPrescript.Format(xmlDoc.DocumentElement);
			return xmlDoc;
		}

		public override string GetQdsName() { return GetQPrescript() != null ? GetQPrescript().QdsName : null; }

		protected override void SetXml(XmlDocument xmlDoc)
		{
			// If no QPrescript child is found, SelectSingleNode gives null and the constructor's
			// Parse returns at once, so the editor receives an empty QPrescript.
			QPrescript = new QPrescript(xmlDoc.DocumentElement.SelectSingleNode("QPrescript"));
		}
	}

	/// <summary>A QKey in its table editor.</summary>
	public class QKeyPage : XmlObjectPage
	{
		private EditQKey ucEdit;

		/// <summary>
		/// Built like QPrescriptPage, around an EditQKey.
		/// </summary>
		public QKeyPage(Designer d, string name) : this(d, name, new EditQKey(0)) {}

		private QKeyPage(Designer d, string name, EditQKey edit) : base(d, name, edit, "tbItemListDesign")
		{
			ucEdit = edit;
			ucEdit.DirtyChanged += new EditQKey.DirtyChangeHandler(d1 => Dirty = d1);
		}

		/// <summary>The key as loaded or last read from the grid (GetXml reads the grid).</summary>
		public QKey QKey
		{
			get { return ucEdit.GetQKey(); }
			set { ucEdit.QKey = value; }
		}

		public QKey GetQKey() { return ucEdit.GetQKey(); }

		public override XmlDocument GetXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.AppendChild(xmlDoc.CreateElement("Root"));
			ucEdit.QKey.Format(xmlDoc.DocumentElement);
			return xmlDoc;
		}

		public override string GetQdsName() { return GetQKey() != null ? GetQKey().QdsName : null; }

		protected override void SetXml(XmlDocument xmlDoc)
		{
			QKey = new QKey(xmlDoc.DocumentElement.SelectSingleNode("QKey"));
		}
	}

	/// <summary>A colour table: its XML in the XML tree editor.</summary>
	public class ColorTablePage : XmlObjectPage
	{
		private ExtXmlEditor editor;
		private ColorTable colorTable;

		public ColorTablePage(Designer d, string name) : this(d, name, new ExtXmlEditor()) {}

		private ColorTablePage(Designer d, string name, ExtXmlEditor edit) : base(d, name, edit, "tbColorTableEdit")
		{
			editor = edit;
			editor.DirtyChanged += new ExtXmlEditor.DirtyChangeHandler(d1 => Dirty = d1);
		}

		public ColorTable ColorTable
		{
			get { return colorTable; }
			set
			{
				colorTable = value;
				XmlDocument xd = new XmlDocument();
				// ImportNode with deep set to true copies the table's node into a new document, so
				// the editor works on a copy rather than on the ColorTable's own node.
				xd.AppendChild(xd.ImportNode(colorTable.ColorTableNode, true));
				editor.SourceXml = xd;
			}
		}

		public override XmlDocument GetXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.AppendChild(xmlDoc.CreateElement("Root"));
			XmlElement ct = (XmlElement)xmlDoc.ImportNode(editor.SourceXml.DocumentElement, true);
			// The QdsName of the loaded table replaces any QdsName attribute in the edited XML.
			if (colorTable.QdsName != null) ct.SetAttribute("QdsName", colorTable.QdsName);
			xmlDoc.DocumentElement.AppendChild(ct);
			return xmlDoc;
		}

		public override string GetQdsName() { return colorTable != null ? colorTable.QdsName : null; }

		protected override void SetXml(XmlDocument xmlDoc)
		{
			ColorTable = new ColorTable(xmlDoc.DocumentElement.SelectSingleNode("ColorTable"));
		}
	}

	/// <summary>Any other XML object, edited in the XML tree editor.</summary>
	public class ExtXmlEditPage : XmlObjectPage
	{
		private ExtXmlEditor editor;
		private PureXmlDoc pureXmlDoc = new PureXmlDoc();

		public ExtXmlEditPage(Designer d, string name, XmlDocument xmlDoc) : this(d, name, xmlDoc, new ExtXmlEditor()) {}

		private ExtXmlEditPage(Designer d, string name, XmlDocument xmlDoc, ExtXmlEditor edit) : base(d, name, edit, "tbExtXmlEdit")
		{
			editor = edit;
			// The page name becomes the object's QdsName, which GetQdsName returns for the title.
			pureXmlDoc.QdsName = name;
			editor.SourceXml = xmlDoc;
			editor.DirtyChanged += new ExtXmlEditor.DirtyChangeHandler(d1 => Dirty = d1);
		}

		public PureXmlDoc PureXmlDoc
		{
			get { return pureXmlDoc; }
		}

		/// <summary>
		/// Unlike the other pages there is no Root wrapper: the editor's own document is returned
		/// here and replaced in SetXml.
		/// </summary>
		public override XmlDocument GetXml() { return editor.SourceXml; }

		public override string GetQdsName() { return pureXmlDoc.QdsName; }

		protected override void SetXml(XmlDocument xmlDoc) { editor.SourceXml = xmlDoc; }
	}
}

namespace RalreRix.QControls
{
	/// <summary>The name of an XML object shown in the property grid.</summary>
	[System.ComponentModel.TypeConverter(typeof(ObjectConverterPureXml))]
	public class PureXmlDoc
	{
		private string qdsName;

		[System.ComponentModel.Category("Quindos specific")]
		public string QdsName
		{
			get { return qdsName; }
			set { qdsName = value; }
		}

		/// <summary>
		/// Returns the name, which is null until one is set.
		/// </summary>
		public override string ToString()
		{
			return qdsName;
		}
	}
}
