/*
 * Runs SQL against Oracle through System.Data.OracleClient for the GQRelDBs layer. Each public
 * call resets _ErrorCode to 0 and catches OracleException. HandleOraException then stores the
 * Oracle error number and message instead of throwing, so callers read success from the returned
 * code or flag. All commands share _OracleConnection: OpenConnection opens it, and Dispose closes
 * it.
 */
using System;
using System.Text;
using System.Data.OracleClient;
using GSys;

namespace Apl
{
    public partial class GQOra:GQRelDBs
    {

        /// <summary>
        /// Must be assigned before OpenConnection, which dereferences it.
        /// </summary>
        OracleConnection _OracleConnection;

        #region Dispose
        /// <summary>
        /// The connection is released only on an explicit Dispose, and the base class is disposed
        /// even if closing throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) //managed Resources
            {
                try
                {
                    Dispose_I_U_T();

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
        #endregion

        #region Dispose_I_U_T
        /// <summary>
        /// Setting the field to null makes a second dispose do nothing.
        /// </summary>
        private void Dispose_I_U_T()
        {
            if (_OracleConnection != null)
            {
                _OracleConnection.Close();
                _OracleConnection.Dispose();
            }

            _OracleConnection = null;
        }
        #endregion

        #region OpenConnection
        /// <summary>
        /// The flag starts true and is cleared only by an OracleException, so the result is true
        /// exactly when Open succeeds. Other exception types propagate.
        /// </summary>
        public override bool OpenConnection(string constr) 
        {

           RelDBsConnected = true;
           _ErrorCode = 0;
           
            try
            {
                _OracleConnection.ConnectionString = constr;
                _OracleConnection.Open();
            }
            catch (OracleException ex) 
            {
                RelDBsConnected = false;
                HandleOraException(ex);
            }

            return RelDBsConnected;
        }
        #endregion

        #region CreateConnectionString
        /// <summary>
        /// Converts the three native strings to managed strings and builds a connection string with
        /// integrated security off and the given user, password and data source.
        /// </summary>
        public override unsafe String CreateConnectionString(KString* user, KString* pwd, KString* host, GXmlElement consec) 
        {
            string dbusr;
            string dbpwd;
            string dbhost;

            OracleConnectionStringBuilder csb;

            csb = new OracleConnectionStringBuilder();
            csb.IntegratedSecurity = false;
            dbusr=new String((sbyte*)user->pc);
                dbpwd=new String((sbyte*)pwd->pc);
            dbhost=new String((sbyte*)host->pc);
            csb.UserID = dbusr;
            csb.Password = dbpwd;
            csb.DataSource = dbhost;
     

            return csb.ConnectionString;

        }

        #endregion

        #region ExecuteNonQuery(Oracle Command)

        //Vorher CreateCommand

        bool ExecuteNonQuery(OracleCommand ocmd)
        {

            // Callers reset _ErrorCode first, so true means no error is pending after this
            // command.
            try
            {
                ocmd.ExecuteNonQuery();
 

            }
            catch (OracleException ex)
            {

               HandleOraException(ex);

            }
            return _ErrorCode == 0 ? true : false;
 
        }
        #endregion

        #region ExecuteNonQuery(SqlCommand Node)
        /// <summary>
        /// Runs the Sql children of the Transaction subsection in document order, all in one
        /// transaction. The first failing statement ends the loop and everything is rolled back.
        /// Children with other names are skipped, so a section without Sql children commits an
        /// empty transaction. The result is 2 when the subsection is missing, otherwise 0 or the
        /// Oracle error number.
        /// </summary>
        public override unsafe int ExecuteNonQuery(GXmlElement sqlxml, KString* secnam)
        {
           
           OracleCommand ocmd = null; 
            _ErrorCode = 0;

            // find Xml-SqlCommands/Section "Transaction"
           GXmlElement commands = GQRelDBs.retSqlCommandsSubSection(sqlxml, "Transaction");

            if (commands == null)
            {
                _ErrorCode = 2;
                _LastErrorMessage = "Transaction Section not found in Xml";
                return _ErrorCode;
            }

            OracleTransaction tr;
            tr = _OracleConnection.BeginTransaction();

              uint sqlrows = (uint)commands.Childs;

              // Child elements are numbered from 1.
              for (uint n = 1; n <= sqlrows; n++)
              {

                 GXmlElement xsql = commands.get_XmlEleAt(n);

                   if ((xsql != null) && (xsql.XmlEle.Name == "Sql"))
                     {
                       using (OracleCommand cmd = new OracleCommand(xsql.InText, _OracleConnection,tr))
                         {
                           ocmd = cmd;
                           // execute  SqlCommand
          
                            if ( !ExecuteNonQuery(ocmd))
                                break;

                         }


                     }
                }

              if (_ErrorCode == 0)
                  tr.Commit();
              else
                  tr.Rollback();


            return _ErrorCode;
        }
        #endregion

        #region ExecuteNonQuery(string)
        /// <summary>
        /// Returns 0 or the Oracle error number; _ErrorCode carries the same result as the helper's
        /// bool.
        /// </summary>
        public override int ExecuteNonQuery(string gcmd)
        // => returns ErrorCode
        {
            OracleCommand ocmd = null;
            _ErrorCode = 0;
           

            using (ocmd = new OracleCommand(gcmd, _OracleConnection))
            {

             ExecuteNonQuery(ocmd);            //no placeholder  
            }

            return _ErrorCode;


        }
        #endregion

        #region ExecuteScalar(string)
        /// <summary>
        /// Returns the first column of the first row as an Oracle-typed value, or null when the
        /// command throws. The error code tells a failure apart from a null result.
        /// </summary>
        public override object ExecuteScalar(string gcmd)
      
        {
            OracleCommand ocmd = null;
            _ErrorCode = 0;
            object back;

            using (ocmd = new OracleCommand(gcmd, _OracleConnection))
            {
                back = null;

                try
                {
                    back = ocmd.ExecuteOracleScalar();
                }
                catch (OracleException ex)
                {
                    HandleOraException(ex);
                }
            }
            return back;
        }
         #endregion

        #region GetColumnProperties
        // => retrieves properties of columns
        // Table-Name is needed
        bool GetColumnProperties(String tblnam, GArrayList colprops)  
        {

            OracleCommand ocmd;

            string colnam, cmd;
            string typnam;
            int collen, colprec;
            GQOraColumnProps colprop;
            OracleType typ;

            // The table name is a bound parameter and is matched exactly against the data
            // dictionary.
            cmd = "Select Column_Name, Data_Type, Data_Length, Data_Precision From User_Tab_Columns Where Table_Name = :tblnam";
          
            using (ocmd = new OracleCommand(cmd, _OracleConnection))
            {
               ocmd.Parameters.AddWithValue("tblnam", (object)tblnam ?? DBNull.Value);

               OracleDataReader orddr = CreateReader(ocmd);
            
               // When CreateReader fails, it returns null with _ErrorCode set, and the
               // short-circuit keeps Read from being called on null.
               if ((_ErrorCode == 0) && orddr.Read())
              {

                  do
                  {
                    colnam = orddr.GetString(0);
                    typnam = orddr.GetString(1);
                    typ = OracleTypeFromString(typnam);

                    // A NULL length or precision is recorded as 0.
                    if(orddr.IsDBNull(2))
                     collen=0;
                    else   
                      collen = orddr.GetInt32(2);

                    if (orddr.IsDBNull(3))
                       colprec = 0;
                    else 
                       colprec = orddr.GetInt32(3);


                    colprop = new  GQOraColumnProps(colnam, typ, collen, colprec);
                    colprops.Add(colprop);      

                }  while (orddr.Read());
              }
            }

             return _ErrorCode == 0 ? true:false;
        }

        #region retColumnProps
        /// <summary>
        /// A linear search that returns the first entry whose ColumnName equals colnam by exact,
        /// case-sensitive comparison. It returns null when nothing matches or the list is empty.
        /// </summary>
        GQOraColumnProps retColumnProps(string colnam, GArrayList colprops)
        {
            GQOraColumnProps prop=null;                                 
            int items = colprops.Count;

            int index = 0;

            bool found = false;


            while ((index < items) && found == false)
            {
                prop = colprops[index] as GQOraColumnProps;
                found = ((colnam == prop.ColumnName) ? true : false);
                index++;
            }
            if (found == false)
                prop = null;

            return prop;
        }
                #endregion
        #endregion

        #region HasPlaceHolders
        /// <summary>
        /// Example: "SELECT 1 FROM dual" gives false, and "UPDATE t SET a = :v" gives true.
        /// </summary>
        private bool HasPlaceHolders(string gcmd)
        {
            // looking for :-char within gcmd-string
            // remark: a :-char can be part of commands/strings 

            return( (gcmd.IndexOf(':') >= 0) ? true : false);
        }
        #endregion 

        #region HandleOraException
        /// <summary>
        /// Overwrites any earlier error, so only the last failure's number and message are kept.
        /// </summary>
        void HandleOraException(OracleException ex)
        {
            _ErrorCode=ex.Code;
            _LastErrorMessage = ex.Message;

        }
        #endregion

        #region CreateReader
        /// <summary>
        /// Returns the open reader, or null with the error recorded; callers test _ErrorCode before
        /// using it.
        /// </summary>
        OracleDataReader CreateReader(OracleCommand ocmd)
        {
            OracleDataReader orddr = null;

            try
            {
                 orddr= ocmd.ExecuteReader();

            }
            catch (OracleException ex)
            {
                orddr = null;
                HandleOraException(ex);
            }

            return orddr;
        }


        #endregion

    }

}
