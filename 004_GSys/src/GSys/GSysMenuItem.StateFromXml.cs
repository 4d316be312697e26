using System;
using System.Windows.Forms;

namespace GSys
{
	public partial class GSysMenuItem
	{
		/// <summary>
		/// Mirror of ExecStateToXmlDoc: design attributes, then the item's own attributes (Action,
		/// VisiIfDisabled, Shortcut, Visible) and its Text child.
		/// </summary>
		protected virtual void ExecStateFromXmlDoc( GXmlElement inxml )
			{
			if ( inxml == null )
				return;
			CtrlData.SetXmlAttrs( inxml );
			uint x;
			for ( x = 1u; x <= (uint)inxml.Attrs; x++ )
				{
				switch ( (IdAttr)_Props.GetXmlAttr( x, inxml ) )
					{
					case IdAttr.AIdAction:
						_ActionName = inxml.GetSAttr( "Action" );
						break;
					case IdAttr.AIdVisiIfDisabled:
						_VisiIfDisabled = inxml.GetBoolAttr( "VisiIfDisabled", true );
						break;
					case IdAttr.AIdShortcut:
						{
						object k = KEY_CONVERTER.ConvertFromInvariantString( inxml.GetSAttr( "Shortcut" ).Value );
						if ( k != null && Enum.IsDefined( typeof(Shortcut), (int)(Keys)k ) )
							Shortcut = (Shortcut)(int)(Keys)k;
						}
						break;
					case IdAttr.AIdVisible:
						_visible = inxml.GetBoolAttr( "Visible", true );
						Visible = _visible;
						break;
					}
				}
			// The action comes from the Action attribute, else from the design name.
			_ActionId = Action( ActionName );
			uint n;
			for ( n = 1u; n <= (uint)inxml.Childs; n++ )
				{
				System.Xml.XmlElement xe = inxml.NthXmlEle( n );
				if ( xe == null )
					continue;
				GXmlElement gx = new GXmlElement( xe );
				switch ( (IdProp)_Props.GetXmlProp( gx ) )
					{
					case IdProp.PIdText:
						Text = new GLanString( gx ).Value;
						break;
					case IdProp.PIdCheckBox:
						_checkBox = true;
						break;
					}
				}
			}
	}
}
