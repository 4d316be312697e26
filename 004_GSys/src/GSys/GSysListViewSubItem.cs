/*
 * List view sub-item whose text is read from XML. Each child element is mapped through _Props to
 * an IdProp value, and a Text child becomes _Text through a GLanString. Writing visits the same
 * children. DsgName and DsgNameS always return null.
 */
#pragma warning disable 28

using System;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public class GSysListViewSubItem : IXmlFormatted
	{
		/// <summary>
		/// Built by the static constructor from the IdProp names.
		/// </summary>
		private static GXmlEnumProps _Props;
		private String _Text;

		static GSysListViewSubItem()
		{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
		}
		
		public GSysListViewSubItem(GXmlElement xml)
		{
			ExecStateFromXmlDoc(xml);
		}

		public virtual GSysString DsgName
		{
			get
			{
				return(null);
			}
		}
		
		public virtual String DsgNameS
		{
			get
			{
				return(null);
			}
		}
		
		public String Text
		{
			get
			{
				return(_Text);
			}
		}

		public virtual void StateFromXmlDoc(GXmlElement inxml)
		{
			ExecStateFromXmlDoc(inxml);
		}
		
		public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			ExecStateToXmlDoc(inxml, fmt);
		}

		protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			uint i;
			GXmlElement x;
			// A null element gives zero iterations; children are numbered from 1.
			int i_m = (inxml == null) ? 0 : inxml.Childs;
			for(i = 1U; i <= (uint)i_m; i++) {
				XmlElement xe = inxml.NthXmlEle(i);
				// A missing child is passed to GetXmlProp as null.
				x = null; if(xe != null) { x = new GXmlElement(xe); }
				switch(_Props.GetXmlProp(x)) {
				case (int)IdProp.PIdText: {
					// If several Text children exist, the last one wins.
					GSysString t = new GLanString(x);
					_Text = t.Value;
					break; } // Text
				}
			}
		}
		
		protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			uint i;
			int i_m = (inxml == null) ? 0 : inxml.Childs;
			for(i = 1U; i <= (uint)i_m; i++) {
				XmlElement xe = inxml.NthXmlEle(i);
				GXmlElement x = null; if(xe != null) { x = new GXmlElement(xe); }
				switch(_Props.GetXmlProp(x)) {
				case (int)IdProp.PIdText: {
					break; } // Text
				}
			}
		}

		private static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
		}

		private enum IdProp
		{
			PIdText = 0
		}
	}
}
