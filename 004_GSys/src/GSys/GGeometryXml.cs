/*
 * Reads point, size and rectangle values back from XML elements. GGeometryXml.Children walks an
 * element's child elements lazily. Each geometry class's ExecStateFromXmlDoc maps every child
 * through _Props.GetXmlProp to a property id and switches on that id to choose the field to set.
 * Integer types read the text with InTxtI4 and float types with InTxtR4, each passing in the
 * field's current value.
 */
namespace GSys
{
    // Mirrors of the geometry classes' ExecStateToXmlDoc: each known child element's text is read
    // into the matching field; unknown or missing children leave the field as it was.

    static class GGeometryXml
    {
        /// <summary>The child elements of inxml in order; none when it is null.</summary>
        internal static System.Collections.Generic.IEnumerable<GXmlElement> Children(GXmlElement inxml)
        {
            // Positions are 1-based, from 1 through Childs inclusive, and a null inxml makes the
            // bound 0, so nothing is yielded. Because this is an iterator, it runs only as the
            // caller's foreach advances, and Childs is read again on each pass.
            for (uint i = 1; i <= ((inxml == null) ? 0 : (uint)inxml.Childs); i++)
            {
                System.Xml.XmlElement ex = inxml.NthXmlEle(i);
                // A position with no XmlElement is skipped, and each child found gets a new
                // GXmlElement wrapper.
                if (ex != null) yield return new GXmlElement(ex);
            }
        }
    }

    public partial class GPoint
    {
        /// <summary>
        /// Children are applied in document order, so when two children map to the same id, the
        /// later one is applied last and decides the value.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            foreach (GXmlElement gx in GGeometryXml.Children(inxml))
                switch (_Props.GetXmlProp(gx))
                {
                    // X and Y are set in place on the field, one component per child.
                    case (int)IdProp.PIdX: _Point.X = gx.InTxtI4(_Point.X); break;
                    case (int)IdProp.PIdY: _Point.Y = gx.InTxtI4(_Point.Y); break;
                }
        }
    }

    public partial class GPointF
    {
        /// <summary>
        /// Same walk as GPoint, with float components read through InTxtR4.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            foreach (GXmlElement gx in GGeometryXml.Children(inxml))
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdX: _Point.X = gx.InTxtR4(_Point.X); break;
                    case (int)IdProp.PIdY: _Point.Y = gx.InTxtR4(_Point.Y); break;
                }
        }
    }

    public partial class GSize
    {
        public GSize(GXmlElement xml)
        {
            // ExecStateFromXmlDoc is virtual, so a subclass override runs here, before that
            // subclass's own constructor body.
            ExecStateFromXmlDoc(xml);
        }

        public GSize(int w, int h)
        {
            _Size = new System.Drawing.Size(w, h);
        }

        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            foreach (GXmlElement gx in GGeometryXml.Children(inxml))
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdWidth: _Size.Width = gx.InTxtI4(_Size.Width); break;
                    case (int)IdProp.PIdHeight: _Size.Height = gx.InTxtI4(_Size.Height); break;
                }
        }
    }

    public partial class GSizeF
    {
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            foreach (GXmlElement gx in GGeometryXml.Children(inxml))
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdWidth: _Size.Width = gx.InTxtR4(_Size.Width); break;
                    case (int)IdProp.PIdHeight: _Size.Height = gx.InTxtR4(_Size.Height); break;
                }
        }
    }

    public partial class GRect
    {
        /// <summary>
        /// Each of the four components is set on its own, and setting Width or Height leaves X and
        /// Y where they are, so the rectangle grows or shrinks from its current corner.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            foreach (GXmlElement gx in GGeometryXml.Children(inxml))
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdX: _Rect.X = gx.InTxtI4(_Rect.X); break;
                    case (int)IdProp.PIdY: _Rect.Y = gx.InTxtI4(_Rect.Y); break;
                    case (int)IdProp.PIdWidth: _Rect.Width = gx.InTxtI4(_Rect.Width); break;
                    case (int)IdProp.PIdHeight: _Rect.Height = gx.InTxtI4(_Rect.Height); break;
                }
        }
    }

    public partial class GRectF
    {
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            foreach (GXmlElement gx in GGeometryXml.Children(inxml))
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdX: _Rect.X = gx.InTxtR4(_Rect.X); break;
                    case (int)IdProp.PIdY: _Rect.Y = gx.InTxtR4(_Rect.Y); break;
                    case (int)IdProp.PIdWidth: _Rect.Width = gx.InTxtR4(_Rect.Width); break;
                    case (int)IdProp.PIdHeight: _Rect.Height = gx.InTxtR4(_Rect.Height); break;
                }
        }
    }
}
