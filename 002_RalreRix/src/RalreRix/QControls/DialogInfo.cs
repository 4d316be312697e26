/*
 * A Control that round-trips a dialog description through XML: Parse reads an optional QdsName
 * attribute and turns each child element into a BindTo keyed by the element's name, and Format
 * writes them back as a DialogInfo element under the given parent.
 */
#region using

using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using CyveRio.DsgControls;

#endregion

namespace RalreRix.QControls {
	[TypeConverter(typeof(PropertyConverterDialogInfo))]
	public class DialogInfo : Control {

		public DialogInfo()	{
			Name = "DialogInfo";
		}

		public DialogInfo(XmlNode xn) {
			Name = "DialogInfo";
			Parse(xn);
		}

		[Description("QdsName")]
		[Category("Quindos specific")]
		[Browsable(true)]
		public string QdsName {
			get { return qdsName;}
			set {qdsName=value;}
		}

		public SortedList Bindings {
			get { return bindings; }
		}

		private string qdsName;
		private SortedList bindings;

		public void Parse(XmlNode xn) {
			// A missing QdsName attribute makes GetNamedItem return null and .Value throw; the
			// exception is swallowed and qdsName stays unchanged.
			try {
				qdsName = xn.Attributes.GetNamedItem("QdsName").Value;
			}
			catch {};

			XmlNodeList xn1 = xn.ChildNodes;
			// With no child elements, bindings stays null, so both Bindings and Format must allow
			// for null.
			if (xn1.Count>0) {
				bindings = new SortedList();
				for (int i=0; i<xn1.Count; i++) {
					BindTo bt = new BindTo(typeof(DialogInfo),xn1[i].Name);
					// Only the first child with a given name is kept; later duplicates are
					// skipped.
					if (!bindings.ContainsKey(xn1[i].Name)) {
						bt.Parse(xn1[i]);
						bindings.Add(xn1[i].Name,bt);
					}
				}
			}
		}

		public void Format(XmlNode xn) {
			XmlElement x1 = xn.OwnerDocument.CreateElement("DialogInfo");
			xn.AppendChild(x1);

			#region attributes
			// QdsName is written only when it is non-empty.
			if (qdsName!=null && qdsName.Length>0) {
				x1.SetAttribute("QdsName",qdsName);
			}
			#endregion

			if (bindings == null) {
				return;
			}
			for (int i=0; i<bindings.Count; i++) {
				BindTo bt = bindings.GetByIndex(i) as BindTo;
				if (bt!=null) {
					bt.Format(x1);
				}
			}
		}
	}
}
