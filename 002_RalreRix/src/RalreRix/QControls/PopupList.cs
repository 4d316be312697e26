/*
 * An ItemList set to the PopupList type; it starts empty, or is filled by parsing the given XML
 * node after that type is set.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Resources;
using System.Xml;


namespace RalreRix.QControls
{
	#region PopupList
	[TypeConverter(typeof(ObjectConverterItemList))]
	public class PopupList : ItemList
	{
		public PopupList() : base()
		{
			ListTyp = ItemListListTyp.PopupList;
		}
		public PopupList(XmlNode xn) : this()
		{
			Parse (xn);
		}
	}
	#endregion
}
