/*
 * Abstract value bar that exchanges its state with the shared GSysControl as XML. When reading, it
 * also applies a Padding child element to the bar itself. Property names come from the IdProp enum
 * and are held once in a static table.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using CyveRio.DsgControls;


namespace GSys
{
	public abstract class GBaseValueBar : ActionControlBase2
	{
		enum IdProp
		{
			PIdText,
			PIdPadding
		};
		
		static GXmlEnumProps _Props;
		
		static GBaseValueBar()
		{
			InitStatic();
		}
		
		public GBaseValueBar()
		{
		}
		
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			int i;
			GXmlElement ele;
			// Children are read by 1-based index from 1 to Childs. A null element gives zero
			// children, but GSysCtrl.StateFromXmlDoc still receives the null.
			int kids = (inxml == null) ? 0 : inxml.Childs;
			GSysCtrl.StateFromXmlDoc(inxml);	
			
			for (i = 1; i <= kids; ++i)
			{
				XmlElement x = inxml.NthXmlEle((uint)i);
				ele = null;
				if (x != null)
					ele = new GXmlElement(x);
				// GetXmlProp maps a child to an IdProp index. Only PIdPadding is acted on, and any
				// other result is passed over.
				switch (_Props.GetXmlProp(ele))
				{
					case (int)IdProp.PIdPadding:
						Padding P = GPadding.GetPadding(ele);
						Padding = P;
						break;
				};
			};
		}
		
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			GSysCtrl.StateToXmlDoc(inxml, fmt);	
		}
		
		static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			
			_Props.Props = Enum.GetNames(typeof(GBaseValueBar.IdProp));
		}
	}
}
