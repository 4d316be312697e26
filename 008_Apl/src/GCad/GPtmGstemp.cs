/*
 * Localizes Windows Forms dialogs from XML stored as a system string, and builds and saves a fresh
 * XML template from the live control tree when nothing usable can be loaded. The XML repeats each
 * text under one element per language in LANGUAGES. Reading picks the active language, falls back
 * to "en", and matches child controls by Name and toolbar buttons and combo items by position. The
 * same file holds a color wrapper that exposes alpha as a transparency percentage, a trackbar
 * drop-down editor for property grids, and a borderless picker form that shows the wrapper in a
 * PropertyGrid.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GSys;
using Apl;
#pragma warning disable 1591
namespace GCad
{
using System.ComponentModel;
/// <summary>
/// Static helper with a private constructor; RestoreLanguage is its only entry point, and
/// Format/FormatControl write the same Root/Control/Controls layout that Parse/ParseControl read.
/// </summary>
public class GDialogXmlFormat
{
	/// <summary>
	/// Every text written by FormatElement gets one child element per entry here, in this order;
	/// ParseElement relies on "en" being present as its fallback.
	/// </summary>
	private static string[] LANGUAGES = new string[] { "en", "de", "fr" };

	private GDialogXmlFormat()
	{
	}

	public static void RestoreLanguage(Control ctrl, string name)
	{
		string lan = GLanString.GetLanString(GLanString.ActiveLanId);
		// The key is cut to 16 characters, e.g. "Cad$" + "OptionsDialog" (17 chars) becomes
		// "Cad$OptionsDialo"; the cut key is also stored as the QdsName attribute.
		string key = "Cad$" + name;
		if (key.Length >= 16) { key = key.Substring(0, 16); }
		string xmlKey = GCadLocalizer.AddXmlPrefix(key);
		string xml = Module1.GetDBsMgr().LoadSysStr(xmlKey);
		// done stays false both when nothing is stored and when loading or parsing throws, so a
		// stored string that fails to parse is overwritten by a newly generated template.
		Boolean done = false;
		if ((xml != null) && (xml.Length > 0))
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				Parse(doc, ctrl, lan);
				done = true;
			}
			catch (Exception err)
			{
				// Only the exception type name is logged, not its message.
				new GQErrorLogItm("RestoreLanguage", "W$1", "", err.GetType().Name ).ApnToLog(true);
			}
		}
		if (!done)
		{
			try
			{
				// Format returns null only for a null control; doc.Save then throws and the error
				// is logged under W$2.
				XmlDocument doc = GDialogXmlFormat.Format(ctrl, key);
				StringWriter sw = new StringWriter();
				doc.Save(sw);
				string s = sw.ToString();
				Module1.GetDBsMgr().SaveSysStr(xmlKey, s);
			}
			catch (Exception err)
			{
				new GQErrorLogItm("RestoreLanguage", "W$2", "", err.GetType().Name ).ApnToLog(true);
			}
		}
	}

	public static void RestoreLanguage(Control ctrl)
	{
		// Drops the first two characters of the type name, e.g. "XyOptions" gives "Options"; a
		// type name shorter than two characters throws.
		RestoreLanguage(ctrl, ctrl.GetType().Name.Substring(2));
	}

	private static XmlDocument Format(Control ctrl, string qdsName)
	{
		XmlDocument doc = null;
		if (ctrl != null)
		{
			doc = new XmlDocument();
			XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "UTF-16", "");
			doc.AppendChild(decl);
			XmlElement root = doc.CreateElement("Root");
			doc.AppendChild(root);
			GDialogXmlFormat.FormatControl(root, ctrl);
			// The first child is null when the control has an empty Name, because FormatControl
			// writes nothing for it; the QdsName attribute is then skipped.
			XmlElement node = root.FirstChild as XmlElement;
			if (node != null) { node.SetAttribute("QdsName", qdsName); }
		}
		return doc;
	}

	private static void Parse(XmlDocument doc, Control ctrl, string lan)
	{
		if (doc != null)
		{
			// Expects the Root/Control shape that Format writes; any other shape silently changes
			// nothing and still counts as done.
			XmlElement root = doc["Root"];
			if (root != null)
			{
				XmlElement node = root["Control"];
				if (node != null) { GDialogXmlFormat.ParseControl(node, ctrl, lan); }
			}
		}
	}

	private static void FormatControl(XmlElement node, Control ctrl)
	{
		// Unnamed controls are skipped along with their whole subtree, since the recursion below
		// is never reached for them.
		if ((ctrl != null) && (ctrl.Name.Length > 0))
		{
			XmlDocument doc = node.OwnerDocument;
			XmlElement e = doc.CreateElement("Control");
			node.AppendChild(e);
			e.SetAttribute("Name", ctrl.Name);
			string txt = ctrl.Text;
			if ((txt != null) && (txt.Length > 0)) { GDialogXmlFormat.FormatElement(e, "Text", ctrl.Text); }
			if (ctrl.Controls.Count > 0)
			{
				XmlElement ch = doc.CreateElement("Controls");
				e.AppendChild(ch);
				for (int i = 0; i < ctrl.Controls.Count; i++)
				{
					Control c = ctrl.Controls[i];
					GDialogXmlFormat.FormatControl(ch, c);
				}
			}
			// Buttons are written by position without names, and ParseControl maps them back by
			// the same index.
			ToolBar tb = ctrl as ToolBar;
			if ((tb != null) && (tb.Buttons.Count > 0))
			{
				int n = tb.Buttons.Count;
				XmlElement b = doc.CreateElement("Buttons");
				e.AppendChild(b);
				for (int i = 0; i < n; i++)
				{
					ToolBarButton tbb = tb.Buttons[i];
					XmlElement c = doc.CreateElement("Button");
					b.AppendChild(c);
					string s = tbb.Text;
					if ((s != null) && (s.Length > 0)) { GDialogXmlFormat.FormatElement(c, "Text", tbb.Text); }
					s = tbb.ToolTipText;
					if ((s != null) && (s.Length > 0)) { GDialogXmlFormat.FormatElement(c, "ToolTipText", tbb.ToolTipText); }
				}
			}
			ComboBox co = ctrl as ComboBox;
			if ((co != null) && (co.Items.Count > 0))
			{
				int n = co.Items.Count;
				// Items are written only if every item is a string; a single non-string item
				// leaves the whole Items element out.
				Boolean valid = true;
				for (int i = 0; i < n; i++)
				{
					valid = (co.Items[i] as string) != null;
					if (!valid) break;
				}
				if (valid)
				{
					XmlElement ch = doc.CreateElement("Items");
					e.AppendChild(ch);
					for (int i = 0; i < n; i++)
					{
						string s = co.Items[i] as string;
						GDialogXmlFormat.FormatElement(ch, "Item", s);
					}
				}
			}
			IDialogPanel p = ctrl as IDialogPanel;
			if (p != null)
			{
				string s = p.Title;
				if ((s != null) && (s.Length > 0)) { GDialogXmlFormat.FormatElement(e, "Title", p.Title); }
			}
			IHasPId pid = ctrl as IHasPId;
			if (pid != null)
			{
				// Unlike Text, P1 and P10 are written even when empty, because only null is
				// checked.
				if (pid.P1Text != null) { GDialogXmlFormat.FormatElement(e, "P1", pid.P1Text); }
				if (pid.P10Text != null) { GDialogXmlFormat.FormatElement(e, "P10", pid.P10Text); }
			}
		}
	}

	/// <summary>
	/// Applies only what the XML holds; a missing element or a missing language with no "en" leaves
	/// the control's current value in place.
	/// </summary>
	private static void ParseControl(XmlElement node, Control ctrl, string lan)
	{
		if ((ctrl != null) && (ctrl.Name.Length > 0))
		{
			string s = GDialogXmlFormat.ParseElement(node["Text"], lan);
			if (s != null) { ctrl.Text = s; }
			XmlElement ch = node["Controls"];
			if ((ch != null) && (ch.ChildNodes != null))
			{
				for (int i = 0; i < ch.ChildNodes.Count; i++)
				{
					XmlElement c = ch.ChildNodes.Item(i) as XmlElement;
					if (c != null)
					{
						// Child controls are found by linear search on Name; the first match wins,
						// and an XML entry with no matching control is ignored.
						string n = c.GetAttribute("Name");
						Control c2 = null;
						for (int j = 0; j < ctrl.Controls.Count; j++)
						{
							c2 = ctrl.Controls[j];
							if ((c2 != null) && (c2.Name != n)) { c2 = null; }
							if (c2 != null) break;
						}
						if (c2 != null) { GDialogXmlFormat.ParseControl(c, c2, lan); }
					}
				}
			}
			ToolBar tb = ctrl as ToolBar;
			if ((tb != null) && (tb.Buttons.Count > 0))
			{
				XmlElement b = node["Buttons"];
				if (b != null)
				{
					// Min keeps the loop inside both lists when the toolbar and the XML have
					// different button counts.
					int len = Math.Min(tb.Buttons.Count, b.ChildNodes.Count);
					for (int i = 0; i < len; i++)
					{
						ToolBarButton tbb = tb.Buttons[i];
						XmlElement c = b.ChildNodes.Item(i) as XmlElement;
						s = GDialogXmlFormat.ParseElement(c["Text"], lan);
						if (s != null) { tbb.Text = s; }
						s = GDialogXmlFormat.ParseElement(c["ToolTipText"], lan);
						if (s != null) { tbb.ToolTipText = s; }
					}
				}
			}
			ComboBox co = ctrl as ComboBox;
			if (co != null)
			{
				XmlElement it = node["Items"];
				if (it != null)
				{
					// The loop runs over the combo's current items; XmlNodeList.Item returns null
					// past the end, so ParseElement yields null and surplus items keep their text.
					int n = co.Items.Count;
					for (int i = 0; i < n; i++)
					{
						string s2 = GDialogXmlFormat.ParseElement(it.ChildNodes.Item(i) as XmlElement, lan);
						if (s2 != null) { co.Items[i] = s2; }
					}
				}
			}
			IDialogPanel p = ctrl as IDialogPanel;
			if (p != null)
			{
				ch = node["Title"];
				if (ch != null) { p.Title = GDialogXmlFormat.ParseElement(ch, lan); }
			}
			IHasPId pid = ctrl as IHasPId;
			if (pid != null)
			{
				s = GDialogXmlFormat.ParseElement(node["P1"], lan);
				if (s != null) { pid.P1Text = s; }
				s = GDialogXmlFormat.ParseElement(node["P10"], lan);
				if (s != null) { pid.P10Text = s; }
			}
		}
	}

	/// <summary>
	/// Writes the same text under every language element, e.g. "Save" becomes
	/// &lt;en&gt;Save&lt;/en&gt;&lt;de&gt;Save&lt;/de&gt;&lt;fr&gt;Save&lt;/fr&gt;.
	/// </summary>
	private static void FormatElement(XmlElement node, string name, string text)
	{
		XmlDocument doc = node.OwnerDocument;
		XmlElement c = doc.CreateElement(name);
		node.AppendChild(c);
		for (int i = 0; i < GDialogXmlFormat.LANGUAGES.Length; i++)
		{
			XmlElement e = doc.CreateElement(GDialogXmlFormat.LANGUAGES[i]);
			e.InnerText = text;
			c.AppendChild(e);
		}
	}

	/// <summary>
	/// Returns the text for lan, else for "en", else null; e.g. with lan "fr" and only &lt;en&gt;
	/// present, the English text is returned.
	/// </summary>
	private static string ParseElement(XmlElement node, string lan)
	{
		string s = null;
		if (node != null)
		{
			XmlElement e = node[lan];
			if (e == null) { e = node["en"]; }
			if (e != null) { s = e.InnerText; }
		}
		return s;
	}
}

/// <summary>
/// Holds a color plus a transparency percentage derived from its alpha, so the two stay in step
/// whichever one is set.
/// </summary>
class ColorWrapper
{
	private OcColorPickerForm _form;

	private Color _color;

	private float _transp;

	private Boolean _changed;

	public ColorWrapper(OcColorPickerForm form, Color c)
	{
		_form = form;
		this.Color = c;
		// Reset after the Color setter, which sets the flag, so a new wrapper reports no change.
		_changed = false;
	}

	public virtual Color Color
	{
		get
		{
			return this._color;
		}
		set
		{
			this._color = value;
			// Alpha 255 gives 0, alpha 0 gives 100, and alpha 128 gives about 49.8.
			this._transp = (float)(100.0 - value.A * 100.0 / 255.0);
			this._changed = true;
		}
	}

	public virtual float Transparency
	{
		get
		{
			return this._transp;
		}
		set
		{
			// Clamps to 0..100 and rebuilds alpha from the clamped value, e.g. 50 gives alpha
			// (int)127.5 = 127.
			this._transp = Math.Max(Math.Min(value, 100.0F), 0.0F);
			Color c = ToColor();
			this._color = c;
			this._changed = true;
		}
	}

	[Editor(typeof(OcSliderEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public Boolean Changed()
	{
		return _changed;
	}

	public Color ToColor()
	{
		// Alpha comes from _transp, not from _color.A, and the cast truncates toward zero.
		return Color.FromArgb((int)((100.0 - _transp) * 255.0 / 100.0), (int)_color.R, (int)_color.G, (int)_color.B);
	}
}

/// <summary>
/// Drop-down editor showing a 0..100 trackbar with a label that echoes its value.
/// </summary>
public class OcSliderEditor : System.Drawing.Design.UITypeEditor
{
	private Panel _panel;

	private Label _label;

	private TrackBar _tracker;

	/// <summary>
	/// WhenValueChanged writes to components only while this is non-null.
	/// </summary>
	private ITypeDescriptorContext _context;

	public OcSliderEditor()
	{
		_panel = new Panel();
		_label = new Label();
		_tracker = new TrackBar();
		_panel.Size = new Size(160, 32);
		_panel.Controls.Add(_tracker);
		_panel.Controls.Add(_label);
		_label.Size = new Size(28, 24);
		_label.Font = new Font("System", 8, FontStyle.Bold);
		_label.TextAlign = ContentAlignment.MiddleRight;
		_label.Dock = DockStyle.Left;
		_label.Text = "0";
		_label.Click += new EventHandler(WhenLabelClicked);
		_tracker.Dock = DockStyle.Fill;
		_tracker.Maximum = 100;
		_tracker.Minimum = 0;
		_tracker.TickFrequency = 25;
		_tracker.ValueChanged += new EventHandler(WhenValueChanged);
	}

	public override Boolean GetPaintValueSupported(ITypeDescriptorContext context)
	{
		return false;
	}

	public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
	}

	private void WhenLabelClicked(Object source, EventArgs args)
	{
		// Clicking the label mirrors the value, e.g. 30 becomes 70, which also raises
		// ValueChanged.
		_tracker.Value = 100 - _tracker.Value;
	}

	private void WhenValueChanged(Object source, EventArgs args)
	{
		int v = _tracker.Value;
		_label.Text = v.ToString();
		if (_context != null)
		{
			PropertyDescriptor pd = _context.PropertyDescriptor;
			// The int value is passed as-is, so the edited property must accept an int.
			if (_context.Instance != null) { pd.SetValue(_context.Instance, _tracker.Value); }
			// The value is also written to every component in the container that has the edited
			// property, so all selected objects follow the slider.
			if ((_context.Container != null) && (_context.Container.Components != null))
			{
				IEnumerator e = _context.Container.Components.GetEnumerator();
				if (e.MoveNext())
				{
					do
					{
						if (pd.ComponentType.IsInstanceOfType(e.Current))
							pd.SetValue(e.Current, _tracker.Value);
					}
					while (e.MoveNext());
				}
			}
		}
	}
}

/// <summary>
/// Borderless picker form that edits a ColorWrapper in a PropertyGrid.
/// </summary>
public class OcColorPickerForm : Form
{
	private ColorWrapper _color;

	private PropertyGrid _grid;

	public OcColorPickerForm()
	{
		_grid = new PropertyGrid();
		GStdButton button1 = new GStdButton(), button2 = new GStdButton();
		SuspendLayout();
		_grid.Location = new Point(-16, -1);
		_grid.Size = new Size(200, 35);
		_grid.CommandsBackColor = Color.DarkViolet;
		_grid.LineColor = SystemColors.Control;
		_grid.ViewBackColor = SystemColors.Window;
		_grid.ViewForeColor = SystemColors.WindowText;
		_grid.PropertySort = PropertySort.Alphabetical;
		_grid.CommandsVisibleIfAvailable = true;
		_grid.HelpVisible = false;
		_grid.LargeButtons = false;
		_grid.ToolbarVisible = false;
		button1.DialogResult = DialogResult.OK;
		button1.Location = new Point(96, -40);
		button1.Size = new Size(75, 24);
		button1.Text = "cancel";
		button2.DialogResult = DialogResult.Cancel;
		button2.Location = new Point(8, -40);
		button2.Size = new Size(75, 24);
		button2.Text = "OK";
		BackColor = Color.DarkViolet;
		FormBorderStyle = FormBorderStyle.None;
		AcceptButton = button1;
		CancelButton = button2;
		// Matches BackColor and the grid's CommandsBackColor, so areas painted in that color
		// appear see-through.
		TransparencyKey = Color.DarkViolet;
		StartPosition = FormStartPosition.Manual;
		ClientSize = new Size(200, 45);
		ControlBox = false;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		Name = "ColorPicker";
		Controls.Add(button2);
		Controls.Add(button1);
		Controls.Add(_grid);
		ResumeLayout(false);
		Hide();
	}

	/// <summary>
	/// The getter goes through ToColor so transparency edits are included; reading it before any
	/// set throws, since _color is still null.
	/// </summary>
	public virtual Color PickedColor
	{
		get
		{
			return _color.ToColor();
		}
		set
		{
			// Each set replaces the wrapper, so Changed starts out false again.
			ColorWrapper cow = new ColorWrapper(this, value);
			_color = cow;
			_grid.SelectedObject = cow;
		}
	}

	/// <summary>
	/// Clamps only X so the form's right edge stays on the primary monitor, e.g. 1920 wide minus
	/// 200 gives at most 1720; Y is not clamped.
	/// </summary>
	public DialogResult ShowAt(Point pos)
	{
		Size siz = SystemInformation.PrimaryMonitorSize;
		Size size = Size;
		int maxx = siz.Width - size.Width;
		if (pos.X > maxx) { pos.X = maxx; }
		Location = pos;
		return ShowDialog();
	}
}

}
#pragma warning restore 1591
