/*
 * An abstract data node that can also appear in a tree: it keeps an optional link to a
 * GSysTreeNode and three image indices, on top of the base GSysDataNode behaviour. Both
 * constructors set these fields inside try/finally and dispose the base if setup fails partway.
 * Dispose(true) drops the fields first and then always disposes the base. Text and ShowInTree
 * return empty defaults that subclasses override.
 */
namespace GSys
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public abstract class GSysTreeDataNode : GSysDataNode, ISysTreeDataNode
    {
        // Fields
        private GSysTreeNode _TreeNode;
        /// <summary>
        /// Three slots read by ImageIndex (0), XpandedImageIndex (1) and SelectedImageIndex (2); a
        /// new int array is zero-filled, so each index reads 0 until a subclass writes it.
        /// </summary>
        protected int[] _ImgIndices;

        // Methods
        public GSysTreeDataNode(object tag) : base(tag)
        {
            // Set to true only after every field is assigned; if an exception escapes before that,
            // the finally block disposes the base so a half-built node is released.
            bool done = false;
            try
            {
                this._TreeNode = null;
                this._ImgIndices = new int[3];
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

        public GSysTreeDataNode()
        {
            bool done = false;
            try
            {
                this._TreeNode = null;
                this._ImgIndices = new int[3];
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

        /// <summary>
        /// Once this runs, the image index getters must not be called, because they index into an
        /// array that is now null.
        /// </summary>
        private void ReleaseFields()
        {
            this._TreeNode = null;
            if (this._ImgIndices != null)
            {
                this._ImgIndices = null;
            }
            this._ImgIndices = null;
        }

        public void ApnTreeNode(GSysTreeDataNode itm)
        {
            // Hands the child straight to the base AddData; no tree-specific work is done here.
            this.AddData(itm);
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The finally block makes sure the base is disposed even if releasing fields
                    // throws; the false path below leaves the fields alone and only passes false
                    // on.
                    this.ReleaseFields();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void InitInst()
        {
            // Puts the node in the same state the constructors produce: no tree link and a fresh
            // zeroed three-slot index array.
            this._TreeNode = null;
            this._ImgIndices = new int[3];
        }

        // Properties
        [IndexerName("TDataAtn")]
        public new virtual ISysTreeDataNode this[uint n] {
            get {
                // Reuses the base indexer and then downcasts with as, so a child at n that is not
                // an ISysTreeDataNode comes back as null.
                return (((GSysDataNode) this)[n] as ISysTreeDataNode);
            }
        }

        public virtual GSysTreeNode TreeNode
        {
            get
            {
                return this._TreeNode;
            }
            set
            {
                this._TreeNode = value;
            }
        }

        public virtual bool TreeNodeOk
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Goes through the virtual TreeNode property, so a subclass that overrides
                // TreeNode also changes this result.
                return (this.TreeNode != null);
            }
        }

        public virtual int ImageIndex {
            get {
                return this._ImgIndices[0];
            }
        }

        public virtual int XpandedImageIndex {
            get {
                return this._ImgIndices[1];
            }
        }

        public virtual int SelectedImageIndex {
            get {
                return this._ImgIndices[2];
            }
        }

        public virtual string Text {
            get {
                return null;
            }
            set {
            }
        }

        /// <summary>
        /// By default the node is hidden; subclasses opt in by overriding this.
        /// </summary>
        public virtual bool ShowInTree
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }
    }
}
