/*
 * Holds named NumberFormat objects in sorted order and gives every added format the shared Default
 * format as its parent. Settings that a format leaves unset are then taken from Default.
 * AddFormats reads such formats from the children of an XML element. Lookups of an unknown name
 * either fall back to Default or return null.
 */
using System;
using System.Collections;
using System.Reflection;

namespace GSys
{
    [DefaultMember("Item")]
    public class GFormaters : SortedList
    {
        private enum IdProp
        {
            PIdNumFormat
        }

        /// <summary>
        /// Built once from the IdProp names, whose only entry, PIdNumFormat, has the value 0.
        /// </summary>
        private static GXmlEnumProps _Props;

        private NumberFormat _Default;

        static GFormaters()
        {
            InitStatic();
        }

        public GFormaters()
        {
            GSysString fmtnam = new GSysString("Default");
            _Default = new NumberFormat(fmtnam);
        }

        public void AddNumFormat(GSysString fmtnam, NumberFormat fmt)
        {
            // An existing name keeps its format; the new one is neither stored nor reparented.
            if (IndexOfKey(fmtnam) < 0)
            {
                fmt.Parent = _Default;
                Add(fmtnam, fmt);
            }
        }

        public NumberFormat GetNumFormatOrDef(GSysString fmtnam)
        {
            int index = IndexOfKey(fmtnam);
            NumberFormat result;
            if (index < 0)
            {
                result = _Default;
            }
            else
            {
                result = GetNumFormatAt(index);
            }
            return result;
        }

        public NumberFormat GetNumFormatOrNil(GSysString fmtnam)
        {
            NumberFormat result = null;
            int index = IndexOfKey(fmtnam);
            if (index >= 0)
            {
                result = GetNumFormatAt(index);
            }
            return result;
        }

        public NumberFormat GetDefFormat()
        {
            return _Default;
        }

        public void AddFormats(GXmlElement inxml)
        {
            // Children are numbered from 1 to Childs, and a null element gives no passes.
            for (uint childIndex = 1u; childIndex <= (inxml == null ? 0 : inxml.Childs); childIndex += 1u)
            {
                System.Xml.XmlElement xmlElement = inxml.NthXmlEle(childIndex);
                GXmlElement element = null;
                if (xmlElement != null)
                {
                    element = new GXmlElement(xmlElement);
                }
                // Only children for which GetXmlProp returns 0, the value of PIdNumFormat, are
                // turned into formats.
                if (_Props.GetXmlProp(element) == 0)
                {
                    NumberFormat numFmt = new NumberFormat(element);
                    AddNumFormat(numFmt.Name, numFmt);
                }
            }
        }

        protected NumberFormat GetNumFormatAt(int at)
        {
            // A stored value that is not a NumberFormat comes back as null.
            return GetByIndex(at) as NumberFormat;
        }

        private static void InitStatic()
        {
            _Props = new GXmlEnumProps
            {
                Props = Enum.GetNames(typeof(GFormaters.IdProp))
            };
        }
    }
}
