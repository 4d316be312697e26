/*
 * Runs SQL against SQL Server through System.Data.SqlClient for the GQRelDBs layer, in the same
 * shape as the Oracle class. Public calls reset _ErrorCode to 0, and HandleSqlException turns each
 * SqlException into a stored error number and message, so callers check the returned code or flag.
 * All commands share _SqlConnection, which OpenConnection opens and Dispose closes. Column
 * metadata is read from syscolumns.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using GSys;

namespace Apl
{
    public partial class GQSql:GQRelDBs
    {

        /// <summary>
        /// Must be assigned before OpenConnection, which dereferences it; every command runs on it.
        /// </summary>
        SqlConnection _SqlConnection;

        #region Dispose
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
        /// Closes, then disposes; setting the field to null makes a second dispose do nothing.
        /// </summary>
        private void Dispose_I_U_T()
        {
            if (_SqlConnection != null)
            {
                _SqlConnection.Close();
                _SqlConnection.Dispose();
            }

            _SqlConnection = null;
        }
        #endregion

        #region OpenConnection
        /// <summary>
        /// Returns true only when Open completes. A SqlException clears the flag and records the
        /// error, and other exceptions propagate.
        /// </summary>
        public override bool OpenConnection(string constr) 
        {

           RelDBsConnected = true;
           _ErrorCode = 0;
           
            try
            {
                _SqlConnection.ConnectionString = constr;
                _SqlConnection.Open();
            }
            catch (SqlException ex) 
            {
                RelDBsConnected = false;
                HandleSqlException(ex);
            }

            return RelDBsConnected;
        }
        #endregion

        #region ExecuteNonQuery(Sql Command)

        bool ExecuteNonQuery(SqlCommand scmd)
        {

            // Callers reset _ErrorCode first, so true means no error is pending after this
            // command.
            try
            {
                scmd.ExecuteNonQuery();


            }
            catch (SqlException ex)
            {

                HandleSqlException(ex);
            }
            return _ErrorCode == 0 ? true : false;

        }

        #endregion

        #region ExecuteNonQuery(SqlCommand Node)
        /// <summary>
        /// Runs the Sql children of the Transaction subsection in document order on one
        /// transaction; the first failure ends the loop and rolls everything back. Example: with
        /// three Sql children and the second failing, the first two run and are both rolled back.
        /// The result is 2 when the subsection is missing, otherwise 0 or the SQL Server error
        /// number.
        /// </summary>
        public override unsafe int ExecuteNonQuery(GXmlElement sqlxml, KString* secnam)
        {
            SqlCommand scmd = null;
            _ErrorCode = 0;

            // find Xml-SqlCommands/Section "Transaction"
            GXmlElement commands = GQRelDBs.retSqlCommandsSubSection(sqlxml, "Transaction");

            if (commands == null)
            {
                _ErrorCode = 2;
                _LastErrorMessage = "Transaction Section not found in Xml";
                return _ErrorCode;
            }

            SqlTransaction tr;
            tr = _SqlConnection.BeginTransaction();

              uint sqlrows = (uint)commands.Childs;

              for (uint n = 1; n <= sqlrows; n++)
              {

                 GXmlElement xsql = commands.get_XmlEleAt(n);

                   if ((xsql != null) && (xsql.XmlEle.Name == "Sql"))
                     {
                       // The command is bound to the transaction because SqlClient rejects a
                       // command on a connection with a pending local transaction unless the
                       // command is enlisted in it.
                       using (SqlCommand cmd = new SqlCommand(xsql.InText, _SqlConnection,tr))
                         {
                           scmd = cmd;
                           // execute  SqlCommand
          
                            if ( !ExecuteNonQuery(scmd))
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
        /// Returns 0, or the SQL Server error number from the failure.
        /// </summary>
        public override int ExecuteNonQuery(string gcmd)
        // => returns ErrorCode
        {
            SqlCommand scmd = null;
            _ErrorCode = 0;
           

            using (scmd = new SqlCommand(gcmd, _SqlConnection))
            {

             ExecuteNonQuery(scmd);            //no placeholder  
            }

            return _ErrorCode;


        }
        #endregion

        #region ExecuteScalar(string)
        /// <summary>
        /// Returns the first column of the first row, or null when the command throws or the result
        /// set is empty; a NULL value comes back as DBNull.
        /// </summary>
        public override object ExecuteScalar(string gcmd)
        {
            SqlCommand scmd = null;
            _ErrorCode = 0;
            object back;

            using (scmd = new SqlCommand(gcmd, _SqlConnection))
            {

                back = null;

                  try
                  {
                      back = scmd.ExecuteScalar();
                  }
                  catch (SqlException ex)
                  {
                      HandleSqlException(ex);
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

            SqlCommand scmd;

            string colnam, cmd;
            string typnam;
            int collen, colprec;
            GQSqlColumnProps colprop;
            SqlDbType typ;

            // OBJECT_ID yields NULL for an unknown table, so no rows come back and colprops is
            // left unchanged.
            cmd = "SELECT name, Type_Name(xtype),  length, prec FROM syscolumns WHERE id = OBJECT_ID(@tblnam);";
          
            using (scmd = new SqlCommand(cmd, _SqlConnection))
            {
               scmd.Parameters.AddWithValue("@tblnam", (object)tblnam ?? DBNull.Value);

               SqlDataReader sdr= CreateReader(scmd);

               // The error test comes first because CreateReader returns null on failure.
               if ((_ErrorCode == 0) && sdr.Read())
              {

                  do
                  {
                    colnam = sdr.GetString(0);
                    typnam = sdr.GetString(1);
                    typ = SqlTypeFromString(typnam);

                    // The length and prec columns of syscolumns are smallint, hence GetInt16; a
                    // NULL is taken as 0.
                    if(sdr.IsDBNull(2))
                        collen=0;
                    else   
                       collen = sdr.GetInt16(2);

                    if (sdr.IsDBNull(3))
                      colprec = 0;
                    else 
                      colprec = sdr.GetInt16(3);


                    colprop = new  GQSqlColumnProps(colnam, typ, collen, colprec);
                    colprops.Add(colprop);      

                }  while (sdr.Read());
              }
               // CloseReader accepts null, so this line also runs safely after a failed
               // CreateReader.
               CloseReader(sdr);
            }
            return true;
        }

        #region retColumnProps
        /// <summary>
        /// Returns the first exact, case-sensitive match on ColumnName, or null.
        /// </summary>
        GQSqlColumnProps retColumnProps(string colnam, GArrayList colprops)
        {
            GQSqlColumnProps prop=null;                                 
            int items = colprops.Count;

            int index = 0;

            bool found = false;


            while ((index < items) && found == false)
            {
                prop = colprops[index] as GQSqlColumnProps;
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
        private bool HasPlaceHolders(string gcmd)
        {
            // looking for @-char within gcmd-string
            // remark: a @-char can be part of commands/strings 

         return( (gcmd.IndexOf('@') >= 0) ? true : false);
     
        }
        #endregion 

        #region HandleSqlException
             /// <summary>
             /// Takes the number and message of the first error in the collection. Later entries
             /// are dropped, and any earlier stored error is overwritten.
             /// </summary>
             void HandleSqlException(SqlException ex)
               {
                   _ErrorCode=ex.Errors[0].Number;
                   // Mono's client numbers a failed connection 0, which would read as no error:
                   // the exception's own code stands in for it.
                   if (_ErrorCode == 0) _ErrorCode = ex.ErrorCode;
                    _LastErrorMessage=ex.Errors[0].Message;

        }
        #endregion

        #region CreateReader
        /// <summary>
        /// Returns null, with the error recorded, when execution throws.
        /// </summary>
        SqlDataReader CreateReader(SqlCommand scmd)
        {
            SqlDataReader sdr = null;

            try
            {
                sdr=scmd.ExecuteReader();

            }
            catch (SqlException ex)
            {
                sdr = null;
                HandleSqlException(ex);
            }

            return sdr;
        }

        void CloseReader(SqlDataReader sdr)
        {
          if (sdr != null)
                sdr.Close();
        }

        #endregion

    }

}
