/*
 * Declares an empty GState subclass and two static helpers that turn a GSysString into a Windows
 * Forms list-view enum value, returning a fixed default when the text names no member.
 */
using System;
using System.Windows.Forms;
using GSys;

namespace GSys
{
	public class GWinState:GState
    {
        public GWinState() : base() { }
    }

	class GColumnHeaderStyle
	{
		public static ColumnHeaderStyle Parse(GSysString s)
		{
			s.XmlTrim();
			ColumnHeaderStyle p = ColumnHeaderStyle.None;
			try
			{
				// Enum.Parse matches names case-sensitively; any parse failure falls to None.
				p = (ColumnHeaderStyle)Enum.Parse(typeof(ColumnHeaderStyle), s.Value);
			}
			catch
			{
				p = ColumnHeaderStyle.None;
			}
			return p;
		}
		public static string ToString(ColumnHeaderStyle ap)
		{
			return ap.ToString();
		}
	}
	class GItemActivation
	{
		public static ItemActivation Parse(GSysString s)
		{
			s.XmlTrim();
			ItemActivation p = ItemActivation.OneClick;
			try
			{
				// Any parse failure here falls to OneClick, the same default as above.
				p = (ItemActivation)Enum.Parse(typeof(ItemActivation), s.Value);
			}
			catch
			{
				p = ItemActivation.OneClick;
			}
			return p;
		}
		public static string ToString(ItemActivation ap)
		{
			return ap.ToString();
		}
	}
}
