using System;

namespace GSys
{
    /// <summary>
    /// Summary description for GSysLVDataItem.
    /// </summary>
    public abstract class GSysLVDataItem : IIsNamed, ISysLVDataItem, IDisposable
    {
        /// <summary>
        /// Create an instance of a GSysLVDataItem
        /// </summary>
        /// <param name="t"></param>
        public GSysLVDataItem(ISysLVDataTag t)
        {
            _DataTag = t;
        }

        /// <summary>
        /// Create an instance of a GSysLVDataItem
        /// </summary>
        public GSysLVDataItem()
        {
            _DataTag = null;
        }

        private ISysLVDataTag _DataTag;

        //--------------------------------
        //  Methods an Properties

        //---------------
        // PROPERTIES from ISysLVDataItem

        /// <summary>
        /// Returns a reference to the GSysListViewItem that represents this object.
        /// </summary>
        public abstract GSys.GSysListViewItem LVItem
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the current LVItem is both non-Null and does not point to a
        ///  parent object that has been disposed.
        /// </summary>
        public abstract bool LVItemOk
        {
            get;
        }


        /// <summary>
        /// The designated name; null in this base class.
        /// </summary>
        public virtual GSys.GSysString DsgName
        {
            get { return null; }
            // Setter discards the value; derived items must override both accessors to keep a
            // name.
            set { }
        }

        public virtual string DsgNameS
        {
            get { return null;; }
            set { }
        }

        /// <summary>
        /// Reference to a data struction that contains data representatative of this ISysLVDataItem.
        /// </summary>
        public virtual ISysLVDataTag DataTag
        {
            get { return _DataTag; }
            // Replacing the tag leaves the previous one untouched; null is accepted.
            set { _DataTag = value;  }
        }


        /// <summary>
        /// Index into the image list associated with the current representation of an object
        /// </summary>
        public abstract int ImageIndex
        {
            get;
        }

        #region OVERRIDES of ISysLVDataItem

        /// <summary>
        /// Wraps whatever a derived GetFmtdDscString returns, so overriding the string version also
        /// changes this result.
        /// </summary>
        public virtual GSysString GetFmtdDscGSysString(int dsc, NumberFormat fmt)
        { return new GSysString(GetFmtdDscString(dsc, fmt)); }

        public abstract String FormatToString();

        public abstract String GetDscString(int dsc);

        public abstract String GetFmtdDscString(int dsc, NumberFormat fmt);

        #endregion OVERRIDES of ISYsLVDataItem

        #region IDisposable Members
        //--------------------------------
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            { // sort out the datatag
                // Only the reference is dropped; the tag object itself is not disposed here.
                // Repeated Dispose calls just set null again.
                _DataTag = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime to skip any finalizer after an explicit Dispose, so a derived
            // finalizer calling Dispose(false) does not run afterwards.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
