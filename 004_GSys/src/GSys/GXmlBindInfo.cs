/*
 * Wraps one bound XML element together with its design data and a number format read from the
 * element's attributes, and answers name lookups against that element. SetDscAndPosition finds the
 * node that carries the effective Dsc value through the private DscAttrXml chain, which tries the
 * design data element first. It then caches that node's Dsc and Position, and the Dsc and Position
 * properties return only those cached values. Dispose drops every held reference.
 */
namespace GSys {
    using System.Runtime.InteropServices;

    public class GXmlBindInfo : System.IDisposable
    {
        private GSysString _BindInfoName;
        private GXmlElement _xml;
        private GXmlDsgData _DsgData;
        private NumberFormat _Fmt;
        private bool _LookInChilds;
        /// <summary>
        /// _Dsc and _Position stay 0 until SetDscAndPosition runs.
        /// </summary>
        private int _Dsc;
        private int _Position;

        public GXmlBindInfo(GXmlElement xml, GXmlDsgData dsgd)
        {
            _BindInfoName = xml.Name;
            _xml = xml;
            _DsgData = dsgd;
            _Fmt = new NumberFormat();
            // NumFmt returns _Fmt, so this fills the format just created from the element's
            // attributes.
            NumFmt.CreateFromXmlAttrs(xml);
            GSysString dscAttr = xml.GetSAttr("Dsc");
            // With no Dsc attribute or an empty one, FindBindInfoXml searches the element's
            // children; otherwise it only tests the element itself.
            _LookInChilds = dscAttr == null || dscAttr.LenIs0();
        }

        // 属性
        public GXmlElement GXmlEle
        {
            get { return (_xml); }
        }

        public GXmlDocument Document
        {
            get { return (_xml.Document); }
        }

        public GXmlDsgData DsgData
        {
            get { return (_DsgData); }
        }

        public NumberFormat NumFmt
        {
            get { return (_Fmt); }
        }

        public string HelpUrl
        {
            get
            {
                GXmlElement helpEle = _xml.FindGNamedXmlEle(new GSysString("HelpUrl"));
                string s;
                if (helpEle != null)
                    s = helpEle.InText;
                else
                    s = "Q7.chm";
                return (s);
            }
        }


        public int Dsc
        {
            get { return (_Dsc); }
        }

        public int Position
        {
            get { return (_Position); }
        }

        public int ObjIndex
        {
            get { return (_xml.EvalI4Attr("ObjIndex", 0)); }
        }


        public GXmlElement SetDscAndPosition()
        {
            GXmlElement DscnodeXml = DscAttrXml;
            // No node carries a Dsc, so both cached values are reset to 0 rather than keeping
            // earlier ones.
            if (DscnodeXml == null)
            {
                _Position = 0;
                _Dsc = 0;
            }
            else
            {
                // Position falls back to 0 when the node lacks that attribute.
                _Position = DscnodeXml.GetI4Attr("Position", 0);
                GSysString dsc = DscnodeXml.GetSAttr("Dsc");
                _Dsc = dsc.IntDsc();
            }
            return (DscnodeXml);
        }

        public GXmlElement FindDscXmlEle()
        {
            GXmlElement n = null;
            GXmlElement ele = _xml;
            // Like the other Find helpers, this returns null once Dispose has cleared _xml.
            if (ele != null) n = ele.FindNamedXmlEle("Dsc");
            return (n);
        }

        public GXmlElement FindNamedXmlEle(string s)
        {
            GXmlElement n = null;
            GXmlElement ele = _xml;
            if (ele != null) n = ele.FindNamedXmlEle(s);
            return (n);
        }

        public GXmlElement FindGNamedXmlEle(GSysString gs)
        {
            GXmlElement n = null;
            GXmlElement ele = _xml;
            if (ele != null) n = ele.FindGNamedXmlEle(gs);
            return (n);
        }

        public GXmlElement FindBindInfoXml(GSysString gs)
        {
            GXmlElement n = null;
            GXmlElement ele = _xml;
            if (ele != null)
                if (_LookInChilds)
                    n = ele.FindGNamedXmlEle(gs);
                else
                    n = ele.ThisNameIs(gs);
            return (n);
        }

        private GXmlElement DscAttrXml
        {
            get
            {
                // First choice is the design data element itself, if its Dsc attribute converts to
                // a nonzero value.
                int dsc = _DsgData._xml.GetSAttr("Dsc").IntDsc();
                if (dsc != 0) return (_DsgData._xml);
                GXmlElement DscnodeXml;
                GSysString postn = _DsgData._xml.GetSAttr("Dsc");
                // Otherwise the same Dsc string is used as a key to look up another node in the
                // design data, which is accepted only if its own DscAttr is nonzero.
                DscnodeXml = _DsgData.FindDscAttrNodeXml(postn);
                if (DscnodeXml != null)
                {
                    dsc = DscnodeXml.DscAttr();
                    if (dsc != 0) return (DscnodeXml);
                }
                // As a last resort, the bound element is used when its DscAttr is nonzero; if that
                // is zero, its DscAttrS string is looked up in the design data instead, which may
                // yield null.
                if (_xml.DscAttr() == 0)
                {
                    postn = _xml.DscAttrS();
                    DscnodeXml = _DsgData.FindDscAttrNodeXml(postn);
                }
                else
                    DscnodeXml = _xml;
                return (DscnodeXml);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only managed references are released here, so a call with false does nothing.
            if (disposing)
            {
                _BindInfoName = null;
                _xml = null;
                _DsgData = null;
                _Fmt = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
