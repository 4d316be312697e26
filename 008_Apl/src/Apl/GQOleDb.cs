using System;
using System.Data;
using System.Data.OleDb;
using System.Runtime.InteropServices;

using GSys;

namespace Apl
{
	/// <summary>
	///  OleDb access to relational data bases, based on GQRelDBs
	/// </summary>
	public partial class GQOleDb : GQRelDBs
	{
		// this is the "doorway" to all communication
		// with any data base provider
		private OleDbConnection _OleDbConnection;

		private void ReleaseConnection()
		{
			OleDbConnection conn = _OleDbConnection;
			if (conn != null)
			{
				conn.Close();
				((IDisposable)conn).Dispose();
			}
			_OleDbConnection = null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool OpenConnection(string constr)
		{
			// The flag is set before opening and cleared only when an OleDbException is caught, so
			// the result is false only for a provider error, with the code and message stored.
			this.RelDBsConnected = true;
			_ErrorCode = 0;
			try
			{
				// the state of the RelDBs will remain connected
				// if no error occurs
				_OleDbConnection.ConnectionString = constr;
				_OleDbConnection.Open();
			}

			catch (OleDbException foundErr)
			{
				// if an error occured, inform Quindos about
				// closing of the RelDBs module
				//
				this.RelDBsConnected = false;
				this.HandleOleDbException(foundErr);
			}
			return this.RelDBsConnected;
		}

		/// <summary>
		/// Builds the OleDb connection string in three layers, each able to override the one
		/// before: the provider from the user entry or the Jet default, then the data source from
		/// the host, then Provider and Persist Security Info from the ConnectionString section of
		/// the config.
		/// </summary>
		public override unsafe string CreateConnectionString(KString* user, KString* pwd, KString* host, GXmlElement consec)
		{
			OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
			//
			// a given user entry serves as provider,
			// otherwise the Jet provider is used
			if (*(int*)((byte*)user + 4) != 0)
			{
				sbyte* usrp = (sbyte*)(*(int*)((byte*)user + 16));
				builder.Provider = new string(usrp);
			}
			else
			{
				builder.Provider = "Microsoft.Jet.OLEDB.4.0";
			}
			sbyte* hostp = (sbyte*)(*(int*)((byte*)host + 16));

			builder.DataSource = new string(hostp);
			//
			// search for more information in our
			// sequelCommandsSection, that directs us
			// directly to the ConnectionString part
			// of the config file
			//
			GXmlElement conse = retSqlCommandsSubSection(consec, "ConnectionString");
			// Without a ConnectionString section, the provider and data source set above are used
			// unchanged.
			if (conse != null)
			{
				// overwrites the prefix provider
				// 
				GXmlElement provse = retSqlCommandsSubSection(conse, "Provider");
				if (provse != null)
				{
					builder.Provider = provse.InText;
				}
				// Persist security info false/true, default false/no
				GXmlElement persec = retSqlCommandsSubSection(conse, "Persist Security Info");
				if (persec != null)
				{
					// PersistSecurityInfo is set only when the element is present; otherwise the
					// builder's default stays in place.
					builder.PersistSecurityInfo = persec.ParseInTxtTrue();
				}
			}

			return builder.ConnectionString;
		}
		/// <summary>
		/// Reports success through _ErrorCode alone, so the caller must reset it to 0 first, or an
		/// earlier error would read as a failure here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ExecuteNonQuery(OleDbCommand scmd)
		{
			/// here we finally execute the sql command
			try
			{
				scmd.ExecuteNonQuery();
			}
			catch (OleDbException foundErr)
			{
				HandleOleDbException(foundErr);
			}
			return _ErrorCode == 0;
		}
		/// <summary>
		/// Runs every "OleDb" child of the "Transaction" section in one transaction; the first
		/// failing command stops the batch and everything done so far is rolled back. Returns 0 on
		/// success, 9 if the section is missing, or else the provider error code.
		/// </summary>
		public override unsafe int ExecuteNonQuery(GXmlElement sqlxml, KString* secnam)
		{
			/// here we execute an non query, this means all simple
			/// sequel commands, not to be confused with queries
			/// that normally ends with SELECT ... FROM ...
			/// use the ExecuteScalar or ExecuteReader commands
			/// for the latter
			/// 
			OleDbCommand osqlcmd = null;
			_ErrorCode= 0;
			GXmlElement sqlc = retSqlCommandsSubSection(sqlxml, "Transaction");
			//
			// first of all go get the sqlCommands section
			//
			if (sqlc == null)
			{
				// No transaction has been started at this point, so nothing needs rolling back.
				_ErrorCode = 9;
				_LastErrorMessage =  "Transaction Section not found in Xml" ;
				return _ErrorCode;
			}
			// for later rollback
			//
			OleDbTransaction otran = _OleDbConnection.BeginTransaction();
			//
			GXmlElement sqxe;
			// Children are addressed 1-based, so the loop runs from 1 to Childs inclusive; for
			// example, 3 children give i = 1, 2, 3.
			uint i = 1;
			uint count = (uint)sqlc.Childs;
			for (; i <= count; i++)
			{
				sqxe = sqlc.get_XmlEleAt(i);
				if (sqxe != null)
				{
					// Any other child element is skipped silently and does not count as an error.
					if (sqxe.XmlEle.Name == "OleDb")
					{
						using (osqlcmd = new OleDbCommand(sqxe.InText, this._OleDbConnection, otran))
						{
							if (!this.ExecuteNonQuery(osqlcmd))
							{
								// _ErrorCode now holds the failure, which selects the rollback
								// below.
								break;
							}
						}
					}
				}
			}
			// rollback possible
			if (_ErrorCode == 0)
				otran.Commit();
			else
				otran.Rollback();

			return _ErrorCode;
		}

		public override int ExecuteNonQuery(string gcmd)
		{
			/// here we execute an non query, this means all simple
			/// sequel commands, not to be confused with queries
			/// that normally ends with SELECT ... FROM ...
			/// use the ExecuteScalar or ExecuteReader commands
			/// for the latter
			/// 
			using (OleDbCommand osqlcmd = new OleDbCommand(gcmd, _OleDbConnection))
			{
				// Reset first, because the helper judges success by this field.
				_ErrorCode = 0;
				ExecuteNonQuery(osqlcmd);

				return _ErrorCode;
			}
		}

		/// <summary>
		/// Returns null both when the query fails and when it yields no row, so callers must check
		/// the error code to tell the two apart.
		/// </summary>
		public override object ExecuteScalar(string gcmd)
		{
			/// here we execute a scalar query, which means taking the first
			/// column of the first row of a query
			/// 
			using (OleDbCommand osqlcmd = new OleDbCommand(gcmd, _OleDbConnection))
			{
				_ErrorCode = 0;

				object retint = null;

				try
				{
					retint = osqlcmd.ExecuteScalar();
				}
				catch (OleDbException foundErr)
				{
					HandleOleDbException(foundErr);
				}
				return retint;
			}


		}
		/// <summary>
		/// The comparison ignores case, and any type name not listed maps to Variant, as
		/// System.Byte[] does explicitly.
		/// </summary>
		public OleDbType OleDbTypeFromString(string ot)
		{
			/// <ChkPnt> just return the rawest data for DBases CString
			OleDbType retVal = OleDbType.Variant;

			/// here we parse the OleDb-DataTypes-Id
			if (string.Compare(ot, "System.String", true) == 0)
			{
				retVal = OleDbType.VarChar;
			}
			else if (string.Compare(ot, "System.Int16", true) == 0)
				retVal = OleDbType.SmallInt;

			else if (string.Compare(ot, "System.Int32", true) == 0)
				retVal = OleDbType.Integer;

			else if (string.Compare(ot, "System.Decimal", true) == 0)
				retVal = OleDbType.Decimal;

			else if (string.Compare(ot, "System.Boolean", true) == 0)
				retVal = OleDbType.Boolean;

			else if (string.Compare(ot, "System.DateTime", true) == 0)
				retVal = OleDbType.DBTimeStamp;

			else if (string.Compare(ot, "System.Byte[]", true) == 0)
				retVal = OleDbType.Variant;
			
			return retVal;
		}

		/// <summary>
		/// A new way to get the ColumnProperties for defining OleDbParameters
		/// and many things more.
		/// </summary>
		/// <param name="tblnam">the table name in question</param>
		/// <param name="colprops">the array to fill containing the columns should exist already</param>
		/// <returns>true on success or false for failure</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool GetColumnProperties(string tblnam, GArrayList colprops)
		{
			// The query is issued only to read the schema. KeyInfo makes the reader also return
			// key and base-table columns.
			using (OleDbCommand scmd = new OleDbCommand("SELECT * FROM " + tblnam, _OleDbConnection))
			{
				// returns a Meta.Table together with the Columns to it As DataRow-Collection
				// where the 'defining' Keyword 'KeyInfo' does it.
				OleDbDataReader osdr = CreateReader(scmd, CommandBehavior.KeyInfo);
				// On a reader error osdr is null and no rows are added, but the method still
				// returns true.
				if (_ErrorCode == 0)
				{
					DataTable dtbl = osdr.GetSchemaTable();

					int nrows = dtbl.Rows.Count;
					GQOleDbColumnProps colpn;
					DataRow dtRow;
					string osTyp;
					OleDbType oleT;
					int dl, dp;

					for (int i = 0; i < nrows; i++)
					{
						dtRow = dtbl.Rows[i];
						// the column name
						string colnam = dtRow[0].ToString();
						// here we parse to find the OleDb-DataType-Id
						osTyp = dtRow[5].ToString();
						oleT = OleDbTypeFromString(osTyp);
						// the sizes of the column
						dl = System.Convert.ToInt32(dtRow[2].ToString());
						dp = System.Convert.ToInt32(dtRow[3].ToString());
						colpn = new GQOleDbColumnProps(colnam, oleT, dl, dp);
						// Entries are appended, so colprops keeps whatever it held before the
						// call.
						colprops.Add(colpn);
					}
				}
				// The Reader has to be closed, of course
				if (osdr != null)
				{
					osdr.Close();
				}
			}
			return true;
		}
		/// <summary>
		/// Matches the column name case-sensitively, returns the first match and returns null if
		/// none is found.
		/// </summary>
		private GQOleDbColumnProps retColumnProps(string colnam, GArrayList colprops)
		{
			/// return the OleDbColumnProps that might
			/// exist for the string colnam
			/// 
			int i, n = colprops.Count;
			GQOleDbColumnProps colp = null;
			bool found = false;

			for (i = 0; (i < n) && (!found); i++)
			{
				colp = colprops[i] as GQOleDbColumnProps;
				found = (colnam == colp.ColumnName);
			}
			if (found == false)
				colp = null;

			return colp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool HasPlaceHolders(string gcmd)
		{
			// Any '@' in the text counts as a placeholder, including one inside a string literal.
			return gcmd.IndexOf('@') < 0 ? false : true;
		}

		private void HandleOleDbException(OleDbException ex)
		{
			//
			/// take care when encounter OleDbException
			_ErrorCode = ex.ErrorCode;
			// Only the first provider error's message is kept; later entries in Errors are
			// dropped.
			_LastErrorMessage = ex.Errors[0].Message;
		} /* HandleOleDbException */
		private OleDbDataReader CreateReader(OleDbCommand scmd, CommandBehavior cmdB)
		{
			///  Catch errors that may arise for each and every 
			///  sequel command that is executed

			OleDbDataReader rsdr = null;

			try
			{
				rsdr = scmd.ExecuteReader(cmdB);
			}
			catch (OleDbException ex)
			{
				rsdr = null;
				HandleOleDbException(ex);
			}
			return rsdr;
		} /* CreateReader(Mod) */

		private OleDbDataReader CreateReader(OleDbCommand scmd)
		{
			///  Catch errors that may arise for each and every 
			///  sequel command that is executed


			OleDbDataReader rsdr = null;

			try
			{
				rsdr = scmd.ExecuteReader();
			}
			catch (OleDbException ex)
			{
				rsdr = null;
				HandleOleDbException(ex);
			}
			return rsdr;
		}
		private void CloseReader(OleDbDataReader sdr)
		{
			if (sdr != null)
				sdr.Close();
		} /* CloseReader */

		///  Dispose of a GQOleDb
		///  
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool a)
		{
			// Only a disposing call releases the connection; in every case the base class is
			// disposed, even if the release throws.
			if (a)
			{
				try
				{
					ReleaseConnection();
				}

				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}

	public class GQOleDbColumnProps: GQRelDBsColumnProps
	{
		private OleDbType _OleDbType;
		public GQOleDbColumnProps(string cn, OleDbType ot, int dl, int dp): base(cn, dl, dp)
		{
			// If storing the type throws, the base is disposed before the exception leaves the
			// constructor.
			bool bivo = false;
			try
			{
				_OleDbType = ot;
				bivo = true;
			}

			finally
			{
				if (!bivo)
				{
					base.Dispose(true);
				}
			}
		}
		private void ReleaseColumnProps()
		{
		}

		public OleDbType OleDBType
		{
			get { return _OleDbType; }
		}
		///  Dispose of a GQOleDbColumnProps - Object
		///  
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool a)
		{
			if (a)
			{
				try
				{
					ReleaseColumnProps();
				}

				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}
}
