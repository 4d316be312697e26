/*
 * Runs insert and select statements for the SQL Server, Oracle and OLE DB drivers through shared
 * bodies over the ADO.NET interfaces. Each Execute* call picks a section of the SQL XML and takes
 * its Sql element with the table name substituted. It then binds or reads values as kernel strings
 * and reports through _ErrorCode, which database errors reach through each driver's
 * HandleDbException. The drivers differ only in their connection object and their placeholder
 * mark.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DBs;
using GSys;

namespace Apl
{
    // The drivers' Execute* run one body over the ADO.NET interfaces: the statement is the Sql element
    // of the named section of the SQL XML with the table name put in; values go in and come back as
    // kernel strings (the transfer into DB objects is the kernel's).
    public abstract partial class GQRelDBs
    {
        static unsafe string SectionName(KString* secnam)
        {
            // Null for a null pointer, or when StringFindFirstNot with 32 (the space code) returns
            // 0; otherwise the text at A is read as a null-terminated UTF-16 string.
            return secnam == null || Module1.StringFindFirstNot(secnam, 32) == 0 ? null : Marshal.PtrToStringUni((IntPtr)secnam->A);
        }

        unsafe string SectionSql(GXmlElement sec, string tblnam, KStringAry* ary, Errors missing)
        {
            GXmlElement ele = sec == null ? null : GXmlElement.TopKwdFromXml(sec, "Sql");
            // A missing Sql element records the given error code and message; a null section gives
            // null without touching the error fields.
            if (sec != null && ele == null)
            {
                _ErrorCode = (int)missing;
                _LastErrorMessage = "Sql Section not found in Xml";
            }
            return ele == null ? null : SubstituteTableName(tblnam, ele.InText, ary);
        }

        static unsafe uint StringCount(KStringAry* a) { return *(uint*)((byte*)a + 12); }

        static unsafe string StringAt(KStringAry* a, uint i)
        {
            // i is 1-based: StringAt(a, 1) reads the first entry of the table whose address sits
            // at byte offset 24.
            return KStrings.Text((KString*)(uint)((int*)*(uint*)((byte*)a + 24))[i - 1]);
        }

        static unsafe void StringAppend(KStringAry* a, string s)
        {
            KString k = default(KString);
            Module1.GToKString(s, &k);
            Module1.StringArrayAppend(a, &k);
            KStrings.Clear(&k);
        }

        /// <summary>Keeps the driver's error number and message.</summary>
        protected abstract void HandleDbException(DbException ex);

        /// <summary>
        /// Runs the insert section's statement; its placeholders (mark and a name) take the strings of
        /// sbary in their order, missing ones are NULL.
        /// </summary>
        protected unsafe int RunInsert(IDbConnection con, char mark, string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary)
        {
            // Reset first, so a leftover code from an earlier call is not returned.
            _ErrorCode = 0;
            string sql = SectionSql(retInsertSection(sqlxml, SectionName(secnam)), tblnam, sbary, Errors.InsertSqlNotFound);
            if (sql == null)
                return _ErrorCode;
            // A placeholder is the mark followed by word characters, so with '@' the text "VALUES
            // (@a, @b, @c)" yields @a, @b and @c in that order.
            MatchCollection ph = Regex.Matches(sql, Regex.Escape(mark.ToString()) + @"\w+");
            if (ph.Count == 0)
            {
                _ErrorCode = (int)Errors.PlaceholdersNotFound;
                _LastErrorMessage = "Placeholders not found in Sql";
                return _ErrorCode;
            }
            uint n = StringCount(sbary);
            try
            {
                using (IDbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // Values bind by position: with two strings in sbary, @a gets the first, @b
                    // the second and @c DBNull.
                    for (int i = 0; i < ph.Count; i++)
                    {
                        IDbDataParameter p = cmd.CreateParameter();
                        p.ParameterName = ph[i].Value;
                        p.Value = i < n ? (object)StringAt(sbary, (uint)i + 1) : DBNull.Value;
                        cmd.Parameters.Add(p);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
            catch (DbException ex)
            {
                // Only DbException is caught and passed to the driver's handler; other exceptions
                // propagate to the caller.
                HandleDbException(ex);
            }
            return _ErrorCode;
        }

        /// <summary>
        /// Runs the select (multi: all rows) section's statement; the values of the first row (multi:
        /// of every row, row by row) go into ary.
        /// </summary>
        protected unsafe int RunSelect(IDbConnection con, bool multi, string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* ary)
        {
            // ary is emptied before the query, so it ends up holding only this call's values.
            Module1.StringArrayTruncate((ay*)ary, 0);
            _ErrorCode = 0;
            string sec = SectionName(secnam);
            string sql = SectionSql(multi ? retMultiSelectSection(sqlxml, sec) : retSelectSection(sqlxml, sec), tblnam, ary, Errors.SelectSqlNotFound);
            // multi decides whether all rows are read; all columns are always read.
            return RunQuery(con, sql, ary, multi, false);
        }

        /// <summary>Reads the rows of sql (all or the first; all columns or the first) into ary.</summary>
        protected unsafe int RunQuery(IDbConnection con, string sql, KStringAry* ary, bool allrows, bool firstcol)
        {
            // A null statement returns whatever error code SectionSql or the caller left.
            if (sql == null)
                return _ErrorCode;
            try
            {
                using (IDbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            // Values are appended row by row, so two rows of three columns give
                            // six strings, starting with the first row. NULL becomes an empty
                            // string, and other values are converted with the invariant culture,
                            // so 1.5 gives "1.5" whatever the locale.
                            for (int c = 0; c < (firstcol ? 1 : r.FieldCount); c++)
                                StringAppend(ary, r.IsDBNull(c) ? "" : Convert.ToString(r.GetValue(c), CultureInfo.InvariantCulture));
                            // Without allrows the loop stops after the first row; with no rows,
                            // nothing is appended.
                            if (!allrows)
                                break;
                        }
                }
            }
            catch (DbException ex)
            {
                HandleDbException(ex);
            }
            return _ErrorCode;
        }
    }

    public partial class GQSql
    {
        public GQSql()
        {
            // Each driver creates its own connection in the constructor; the shared bodies create
            // their commands from it.
            _SqlConnection = new SqlConnection();
        }

        protected override void HandleDbException(DbException ex) { HandleSqlException((SqlException)ex); }

        /// <summary>SQL Server log-on with user and password (no integrated security) at host.</summary>
        public override unsafe string CreateConnectionString(KString* user, KString* pwd, KString* host, GXmlElement consec)
        {
            // User, password and host are read from the kernel strings up to their terminating
            // null character.
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.IntegratedSecurity = false;
            csb.UserID = new string(user->pc);
            csb.Password = new string(pwd->pc);
            csb.DataSource = new string(host->pc);
            return csb.ConnectionString;
        }

        /// <summary>The type of a column's type name (Type_Name); Variant for a name SqlDbType lacks.</summary>
        static SqlDbType SqlTypeFromString(string typnam)
        {
            SqlDbType t;
            // Ignores case, so "nvarchar" gives NVarChar and "INT" gives Int.
            return Enum.TryParse(typnam, true, out t) ? t : SqlDbType.Variant;
        }

        /// <summary>
        /// SQL Server placeholders use '@' as the mark.
        /// </summary>
        public override unsafe int ExecuteInsert(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQNameAry* namary, TypeId.QDaTy subdty)
        { return RunInsert(_SqlConnection, '@', tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQName* dstnam, TypeId.QDaTy subdty)
        { return RunSelect(_SqlConnection, false, tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteMultiSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQDBDscObj* dstobj)
        { return RunSelect(_SqlConnection, true, tblnam, sqlxml, secnam, sbary); }
        /// <summary>
        /// Single-column selects read every row but only the first column, into strary.
        /// </summary>
        public override unsafe int ExecuteSingleColumnSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* strary)
        { return RunQuery(_SqlConnection, PrepareSingleColumnSelect(tblnam, sqlxml, secnam, strary), strary, true, true); }
    }

    public partial class GQOra
    {
        public GQOra()
        {
            _OracleConnection = new OracleConnection();
        }

        protected override void HandleDbException(DbException ex) { HandleOraException((OracleException)ex); }

        /// <summary>The type of a column's Data_Type; VarChar for a name OracleType lacks.</summary>
        static OracleType OracleTypeFromString(string typnam)
        {
            OracleType t;
            // Trailing '2' characters are trimmed, so "VARCHAR2" gives VarChar and "NVARCHAR2"
            // gives NVarChar; names are matched ignoring case.
            return Enum.TryParse(typnam.TrimEnd('2'), true, out t) ? t : OracleType.VarChar;
        }

        /// <summary>
        /// Oracle placeholders use ':' as the mark, as in ":name".
        /// </summary>
        public override unsafe int ExecuteInsert(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQNameAry* namary, TypeId.QDaTy subdty)
        { return RunInsert(_OracleConnection, ':', tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQName* dstnam, TypeId.QDaTy subdty)
        { return RunSelect(_OracleConnection, false, tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteMultiSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQDBDscObj* dstobj)
        { return RunSelect(_OracleConnection, true, tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteSingleColumnSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* strary)
        { return RunQuery(_OracleConnection, PrepareSingleColumnSelect(tblnam, sqlxml, secnam, strary), strary, true, true); }
    }

    public partial class GQOleDb
    {
        public GQOleDb()
        {
            _OleDbConnection = new OleDbConnection();
        }

        protected override void HandleDbException(DbException ex) { HandleOleDbException((OleDbException)ex); }

        /// <summary>
        /// OLE DB uses the same '@' mark as SQL Server.
        /// </summary>
        public override unsafe int ExecuteInsert(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQNameAry* namary, TypeId.QDaTy subdty)
        { return RunInsert(_OleDbConnection, '@', tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQName* dstnam, TypeId.QDaTy subdty)
        { return RunSelect(_OleDbConnection, false, tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteMultiSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* sbary, KQDBDscObj* dstobj)
        { return RunSelect(_OleDbConnection, true, tblnam, sqlxml, secnam, sbary); }
        public override unsafe int ExecuteSingleColumnSelect(string tblnam, GXmlElement sqlxml, KString* secnam, KStringAry* strary)
        { return RunQuery(_OleDbConnection, PrepareSingleColumnSelect(tblnam, sqlxml, secnam, strary), strary, true, true); }
    }
}
