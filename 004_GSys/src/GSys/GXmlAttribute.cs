/*
 * A leaf tree node that wraps one XmlAttribute, which it stores in the base DataTag. It can be
 * built from an attribute directly, or from the nth attribute of an element found through the
 * shared XML utility. It refuses drag, drop and delete, and it reports no children. It always
 * shows in the tree, labelled with the attribute's name; setting the label is ignored.
 */
namespace GSys
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;

    public class GXmlAttribute : GSysTreeDataNode
    {
        // Methods
        public GXmlAttribute(XmlAttribute xmla)
        {
            bool done = false;
            try
            {
                // Being a leaf matches the child members below, which report a count of 0, no
                // child at any index and no data children.
                base.IsLeaf = true;
                base.DataTag = xmla;
                done = true;
            }
            finally
            {
                if (!done)
                {
                    base.Dispose(true);
                }
            }
        }

        public GXmlAttribute(uint n, XmlElement xml)
        {
            bool done = false;
            try
            {
                base.IsLeaf = true;
                // The uint index is cast to int unchecked, so a value above int.MaxValue arrives
                // as a negative number.
                base.DataTag = Module1.GetXmlUtil().GetNthAttr((int) n, xml);
                done = true;
            }
            finally
            {
                if (!done)
                {
                    base.Dispose(true);
                }
            }
        }

        public override int CompareTo(object obj)
        {
            // Orders attributes by name using culture-sensitive string.Compare; for example "id"
            // sorts before "name" and gives a negative result.
            return string.Compare(this.Text, (obj as GXmlAttribute).Text);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanBeDropped(IDragDropSource dds, uint eff)
        {
            // No drop is ever accepted on an attribute, whatever the effect flags in eff.
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteData()
        {
            // Returning false reports that the attribute was not deleted; the node and its
            // XmlAttribute stay as they are.
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DropData(IDragDropSource dds, uint eff)
        {
            return false;
        }

        public override void ExpandData()
        {
            // There are no children to load, so expanding only raises the flag.
            base.DataExpanded = true;
        }

        public override void RmvDataAtn(uint n)
        {
        }

        public override void UpdateData()
        {
        }

        // Properties
        [IndexerName("DataAtn")]
        public override ISysTreeDataNode this[uint n] {
            get {
                return null;
            }
        }

        public override uint DataCount {
            get {
                return 0;
            }
        }

        public override bool HasDataChildren
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        public override bool ShowInTree
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public override string Text {
            get {
                // The label always follows the live XmlAttribute name, and because the setter
                // below does nothing, editing the label in the tree never renames the attribute.
                return this.XmlAtt.Name;
            }
            set {
            }
        }

        public GSysString Name
        {
            get
            {
                // Each read creates a new GSysString, so changing the returned value has no effect
                // on the attribute.
                return new GSysString(this.XmlAtt.Name);
            }
        }

        public XmlAttribute XmlAtt
        {
            get
            {
                // An as-cast, so this is null whenever DataTag holds something other than an
                // XmlAttribute.
                return (DataTag as XmlAttribute);
            }
        }
    }
}
