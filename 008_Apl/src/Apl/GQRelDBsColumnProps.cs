using System;
using System.Windows.Forms;
using System.Data.OracleClient;
using System.Data.SqlClient;
using ValteTec;


namespace Apl {
    /// <summary>
    /// The properties of a column of a relational database table
    /// </summary>
    public class GQRelDBsColumnProps : IComparable, IDisposable {
        /// <summary>
        /// Set only by the constructor and exposed through read-only properties, so a column's
        /// name, length and precision stay fixed after construction.
        /// </summary>
        string _ColumnName;
        int _DataLength;
        int _DataPrecision;

        public GQRelDBsColumnProps(string cn, int dl, int dp) {
            _ColumnName = cn;
            _DataLength = dl;
            _DataPrecision = dp;
        }

        void bivd() {
        }

        public string ColumnName {
            get { return _ColumnName; }
        }

        public int DataLength {
            get { return _DataLength; }
        }

        public int DataPrecision {
            get { return _DataPrecision; }
        }

        // Includes: IComparable for List<T>.Sort()
        public virtual int CompareTo(object obj) {
            // Sorting is by column name alone, using culture-sensitive string.Compare. A null name
            // sorts before any other name, and a null or non-matching obj leaves ss null, so
            // reading ss._ColumnName throws.
            GQRelDBsColumnProps ss =                         obj as GQRelDBsColumnProps;
            return string.Compare(_ColumnName, ss._ColumnName);
        }

        protected virtual void Dispose(bool disposing) { // IDisposable
        } // Dispose

        public void Dispose() { // IDisposable
            // Dispose(true) releases nothing here, since the class holds no resources, but
            // subclasses can override it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
} // Apl
