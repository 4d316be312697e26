/*
 * Wraps an integer System.Drawing.Size with W and H access and XML state exchange. The constructor
 * that takes an element reads state from it after storing the size. ExecStateToXmlDoc writes Width
 * and Height into existing children matched by name through GBaseSize's _Props table.
 */
namespace GSys
{
    public partial class GSize : GBaseSize
    {
        private System.Drawing.Size _Size;
        public GSize(System.Drawing.Size sz, GXmlElement xml) 
        { 
            _Size = sz;
            ExecStateFromXmlDoc(xml);
        }
        public GSize(System.Drawing.Size sz)
        {
            _Size = sz;
        }
        public virtual int W 
        {
            get { return _Size.Width; }
            set { _Size.Width = value; }
        }
        public virtual int H 
        {
            get { return _Size.Height; }
            set { _Size.Height = value; }
        }
        public override void StateFromXmlDoc(GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
        }
        public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
        }
        /// <summary>
        /// Only existing children named Width or Height receive text. Other children are left as
        /// they are, and a null element writes nothing.
        /// </summary>
        protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GXmlElement gx;
            uint i;
            int cnt = (inxml == null) ? 0 : inxml.Childs;

            for (i = 1; i <= (uint)cnt; i++)
            {
                System.Xml.XmlElement ex = inxml.NthXmlEle(i);
                gx = null;
                if (ex != null)
                    gx = new GXmlElement(ex);
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdWidth: gx.FmtInTxtVal(fmt, _Size.Width); break;
                    case (int)IdProp.PIdHeight: gx.FmtInTxtVal(fmt, _Size.Height); break;
                }
            }
        }
    }
}
