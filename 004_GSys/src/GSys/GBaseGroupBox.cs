/*
 * Base group box that can include other designs (CanInclude is true), is skipped by tab
 * navigation, and reads its caption from a child element of its XML state.
 */
using System;
using System.Windows.Forms;

using System.Xml;

using CyveRio;


/*
   TorreVia_GroupBox.cs
*/

namespace GSys
{
	public abstract class GBaseGroupBox : SysGroupBoxBase
	{
		private enum IdProp { PIdText = 0 }

		private static GXmlEnumProps _Props;

		static GBaseGroupBox ()
		{
		   InitStatic ();
		}

		public GBaseGroupBox ()
			: base ()
		{
			bool ok = false;
			try
			{
			   TabStop = false;
				ok = true;
			}
			finally
			{
			   if (! ok)
				{
				   Dispose (true);
				}
			}
		}

		public override bool CanInclude
		{
		   get
			{
				return true;
			}
		}

		protected override void ExecStateFromXmlDoc (GXmlElement inxml)
		{
		   // Shared control state is read first; then the children are walked by a 1-based index,
		   // and any child whose GetXmlProp result equals PIdText sets the caption through
		   // GLanString.
		   GSysCtrl.StateFromXmlDoc (inxml);

		   if (inxml != null)
			{
				for (uint k = 1; k <= inxml.Childs; k++)
				{
					XmlElement xmle = inxml.NthXmlEle (k);
					GXmlElement el = null;
					if (xmle != null)
					{
						el = new GXmlElement (xmle);
					}

					if (_Props.GetXmlProp (el) == (int) IdProp.PIdText)
					{
						GSysString s = new GLanString (el);

						Text = s.Value;
					}
				}  // for k
			}
		}

		protected override void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
		{
		   GSysCtrl.StateToXmlDoc (inxml, fmt);
		}

		private static void InitStatic ()
		{
		   // Runs once from the static constructor, and Props receives the IdProp names in enum
		   // order.
		   _Props = new GXmlEnumProps ();
			_Props.Props = System.Enum.GetNames (typeof (IdProp) );
		}
	}
}
