using System.Data;
using System.Data.OracleClient;

namespace Apl {
    /// <summary>
    /// Column properties of an Oracle table: the base's name, length and precision plus the column's type.
    /// </summary>
    public class GQOraColumnProps : GQRelDBsColumnProps {
        OracleType _DataType;

        public GQOraColumnProps(string cn, OracleType typ, int dl, int dp) : base(cn, dl, dp) {
            _DataType = typ;
        }

        public OracleType DataType {
            get { return _DataType; }
        }
    }

    /// <summary>
    /// Column properties of an SQL Server table.
    /// </summary>
    public class GQSqlColumnProps : GQRelDBsColumnProps {
        SqlDbType _DataType;

        public GQSqlColumnProps(string cn, SqlDbType typ, int dl, int dp) : base(cn, dl, dp) {
            _DataType = typ;
        }

        public SqlDbType DataType {
            get { return _DataType; }
        }
    }
}
