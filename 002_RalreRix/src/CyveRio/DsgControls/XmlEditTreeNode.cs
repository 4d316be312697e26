using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Tree node of the XML edit tree; its Tag is the XML node it shows.
	/// </summary>
	public class XmlEditTreeNode : TreeNode
	{
		public XmlEditTreeNode(string text, XmlNode xnode) : base(text)
		{
			Tag = xnode;
		}
	}

	/// <summary>
	/// Small dialog, centred on a point, that edits one XML node as text; OK writes the text back
	/// and XmlNode gives the node now in the document.
	/// </summary>
	public class XmlNodeTextEditForm : Form
	{
		protected XmlNode xmlNode;
		protected TextBox textBox;

		protected XmlNodeTextEditForm(XmlNode xn, Point center, string text)
		{
			xmlNode = xn;
			Text = xn.NodeType.ToString();
			ClientSize = new Size(420, 220);
			StartPosition = FormStartPosition.Manual;
			Location = new Point(center.X - Width / 2, center.Y - Height / 2);
			textBox = new TextBox();
			textBox.Multiline = true;
			textBox.ScrollBars = ScrollBars.Both;
			textBox.Text = text;
			textBox.SetBounds(8, 8, 404, 170);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(256, 186, 75, 26);
			ok.Click += new System.EventHandler(this.Ok_Click);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(337, 186, 75, 26);
			Controls.Add(textBox);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public XmlNode XmlNode
		{
			get { return xmlNode; }
		}

		/// <summary>
		/// Writes the text into the node; false keeps the dialog open.
		/// </summary>
		protected virtual bool Apply(string text)
		{
			xmlNode.Value = text;
			return true;
		}

		private void Ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!Apply(textBox.Text)) return;
			}
			catch (XmlException ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}

	public class XmlTextNodeEditForm : XmlNodeTextEditForm
	{
		public XmlTextNodeEditForm(XmlNode xn, Point center) : base(xn, center, xn.Value)
		{
		}
	}

	public class XmlCommentNodeEditForm : XmlNodeTextEditForm
	{
		public XmlCommentNodeEditForm(XmlNode xn, Point center) : base(xn, center, xn.Value)
		{
		}
	}

	/// <summary>
	/// Edits an element as its XML text; on OK the element is replaced by the edited one. The
	/// schema is checked by the tree after the edit.
	/// </summary>
	public class XmlNodeEditForm : XmlNodeTextEditForm
	{
		public XmlNodeEditForm(XmlNode xn, XmlSchema schema, Point center) : base(xn, center, xn.OuterXml)
		{
		}

		protected override bool Apply(string text)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);
			XmlNode newNode = xmlNode.OwnerDocument.ImportNode(doc.DocumentElement, true);
			if (xmlNode.ParentNode != null)
				xmlNode.ParentNode.ReplaceChild(newNode, xmlNode);
			xmlNode = newNode;
			return true;
		}
	}
}
