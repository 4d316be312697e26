using System.Drawing;
using System.Xml;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Raised when a value of a FlatAppearance changes.
	/// </summary>
	public delegate void PropertyChangedHandler(object sender);

	/// <summary>
	/// Border and back colours of a flat control, kept apart from any control so that one set can
	/// be copied onto the inner buttons and boxes.
	/// </summary>
	public class FlatAppearance
	{
		private Color borderColor = Color.Empty;
		private int borderSize = 1;
		private Color checkedBackColor = Color.Empty;
		private Color mouseDownBackColor = Color.Empty;
		private Color mouseOverBackColor = Color.Empty;

		public event PropertyChangedHandler PropertyChanged;

		public FlatAppearance()
		{
		}

		/// <summary>
		/// Reads the child elements BorderColor, BorderSize, CheckedBackColor, MouseDownBackColor and
		/// MouseOverBackColor; a missing child keeps its default.
		/// </summary>
		public FlatAppearance(XmlElement xml) : this()
		{
			if (xml == null) return;
			XmlNode xn = xml.SelectSingleNode("BorderColor");
			if (xn != null) borderColor = Util.GetColor(xn.InnerText);
			xn = xml.SelectSingleNode("BorderSize");
			if (xn != null) int.TryParse(xn.InnerText.Trim(), out borderSize);
			xn = xml.SelectSingleNode("CheckedBackColor");
			if (xn != null) checkedBackColor = Util.GetColor(xn.InnerText);
			xn = xml.SelectSingleNode("MouseDownBackColor");
			if (xn != null) mouseDownBackColor = Util.GetColor(xn.InnerText);
			xn = xml.SelectSingleNode("MouseOverBackColor");
			if (xn != null) mouseOverBackColor = Util.GetColor(xn.InnerText);
		}

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; OnPropertyChanged(); }
		}

		public int BorderSize
		{
			get { return borderSize; }
			set { borderSize = value; OnPropertyChanged(); }
		}

		public Color CheckedBackColor
		{
			get { return checkedBackColor; }
			set { checkedBackColor = value; OnPropertyChanged(); }
		}

		public Color MouseDownBackColor
		{
			get { return mouseDownBackColor; }
			set { mouseDownBackColor = value; OnPropertyChanged(); }
		}

		public Color MouseOverBackColor
		{
			get { return mouseOverBackColor; }
			set { mouseOverBackColor = value; OnPropertyChanged(); }
		}

		/// <summary>
		/// Copies all values of fa into this instance and raises PropertyChanged once.
		/// </summary>
		public void Set(FlatAppearance fa)
		{
			borderColor = fa.borderColor;
			borderSize = fa.borderSize;
			checkedBackColor = fa.checkedBackColor;
			mouseDownBackColor = fa.mouseDownBackColor;
			mouseOverBackColor = fa.mouseOverBackColor;
			OnPropertyChanged();
		}

		protected virtual void OnPropertyChanged()
		{
			if (PropertyChanged != null)
				PropertyChanged(this);
		}
	}
}
