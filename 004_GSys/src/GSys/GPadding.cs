using System;

namespace GSys
{
    /// <summary>
    /// Writes a Windows Forms Padding as Left, Right, Top and Bottom child elements.
    /// </summary>
    class GPadding
    {
        enum IdProp { PIdLeft, PIdRight, PIdTop, PIdBottom };
        static GXmlEnumProps _Props;

        static GPadding() 
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }
        private GPadding(){}
        /// <summary>
        /// Appends new children each call, so writing twice into one element duplicates them.
        /// </summary>
        public static void FmtPadding(System.Windows.Forms.Padding padd, GXmlElement xml)
        {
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
