/*
 * Base for comparable point types; its static constructor loads the IdProp names into _Props,
 * which subclasses use to match XML child element names.
 */
using System;

namespace GSys
{
    public abstract class GBasePoint : GXmlImExport, IComparable
    {
        protected enum IdProp { PIdX, PIdY };
        protected static GXmlEnumProps _Props;

        public abstract int CompareTo(object obj);

        static GBasePoint()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }
    }
}
