/*
 * Keeps one list item as a value plus its per-language texts, and reads it from or writes it to an
 * XML "Item" element.
 */
using System.Windows.Forms;
using System.Xml;
using CyveRio.DsgControls;

namespace RalreRix.QControls
{
    public class ItemListItem
    {
        private string    iValue;
        private LanguageContainer lngList = new LanguageContainer();

        public ItemListItem(){}
        public ItemListItem(XmlNode xn){Parse(xn);}

        public bool LanSpec{get{return lngList.LanSpec;}}
        public string Value
        {
            get{return iValue;}
            set{iValue = value;}
        }
        public LanguageContainer LngList
        {
            get{return lngList;}
            set{lngList = value;}
        }
        /// <summary>
        /// Value is read from the node's Value attribute. Parse errors from the language texts are
        /// caught, so the item keeps its value even if those texts fail to load.
        /// </summary>
        public void Parse(XmlNode xn)
        {
            iValue = xn.Attributes.GetNamedItem("Value").Value;
            try{lngList.Parse(xn);}catch{}
        }
        /// <summary>
        /// Format always appends a new Item child to xn. A LanSpec attribute, written as "True", is
        /// added only when pairs is set and the texts are language-specific.
        /// </summary>
        public void Format(XmlNode xn, bool pairs)
        {
            XmlElement el = xn.OwnerDocument.CreateElement("Item");
            xn.AppendChild(el);
            el.SetAttribute("Value", iValue);
            lngList.Format(el);
            if(pairs && lngList.LanSpec)
                el.SetAttribute("LanSpec", lngList.LanSpec.ToString());

        }

    }
} 
