/*
 * Converts a Windows Forms Padding to and from XML. FmtPadding appends Left, Right, Top and Bottom
 * child elements holding the values as text. GetPadding walks an element's children and assigns
 * each recognised one by name. The class has only static members, and the private constructor
 * blocks instances.
 */
using System;

namespace GSys
{
    class GPadding
    {
        enum IdProp { PIdLeft, PIdRight, PIdTop, PIdBottom };
        /// <summary>
        /// Holds the IdProp names, loaded once in the static constructor, so that GetXmlProp can
        /// turn a child element's name into an IdProp value.
        /// </summary>
        static GXmlEnumProps _Props;

        static GPadding() 
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }
        private GPadding(){}
        /// <summary>
        /// Mirror of FmtPadding: reads the Left, Right, Top and Bottom children (missing ones are 0).
        /// </summary>
        public static System.Windows.Forms.Padding GetPadding(GXmlElement xml)
        {
            System.Windows.Forms.Padding padd = new System.Windows.Forms.Padding(0);
            // Children are 1-based, from 1 to Childs. A null xml skips the loop and returns all
            // zeros. Children with other names fall through the switch and are ignored.
            for (uint i = 1; xml != null && i <= (uint)xml.Childs; i++)
            {
                System.Xml.XmlElement xe = xml.NthXmlEle(i);
                if (xe == null) continue;
                GXmlElement gx = new GXmlElement(xe);
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdLeft: padd.Left = gx.InTxtI4(0); break;
                    case (int)IdProp.PIdRight: padd.Right = gx.InTxtI4(0); break;
                    case (int)IdProp.PIdTop: padd.Top = gx.InTxtI4(0); break;
                    case (int)IdProp.PIdBottom: padd.Bottom = gx.InTxtI4(0); break;
                }
            }
            return padd;
        }
        public static void FmtPadding(System.Windows.Forms.Padding padd, GXmlElement xml)
        {
            // Appends to whatever children the element already has, so calling it twice on the
            // same element leaves two sets of Left, Right, Top and Bottom.
            System.Xml.XmlElement ele = xml.XmlEle;
            System.Xml.XmlDocument doc = ele.OwnerDocument;

            System.Xml.XmlElement xele = doc.CreateElement("Left");
            ele.AppendChild(xele);
            xele.InnerText = padd.Left.ToString();

            System.Xml.XmlElement yele = doc.CreateElement("Right");
            ele.AppendChild(yele);
            yele.InnerText = padd.Right.ToString();

            System.Xml.XmlElement udele = doc.CreateElement("Top");
            ele.AppendChild(udele);
            udele.InnerText = padd.Top.ToString();

            System.Xml.XmlElement bele = doc.CreateElement("Bottom");
            ele.AppendChild(bele);
            bele.InnerText = padd.Bottom.ToString();
        }
    }
}
