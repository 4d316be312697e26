/*
 * Its static constructor loads the PIdWidth and PIdHeight names into _Props, which subclasses use
 * to match XML child elements by name.
 */
using System;

namespace GSys
{
    public abstract class GBaseSize : GXmlImExport
    {
        protected enum IdProp { PIdWidth, PIdHeight };
        protected static GXmlEnumProps _Props;
        static GBaseSize()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }
    }
}
