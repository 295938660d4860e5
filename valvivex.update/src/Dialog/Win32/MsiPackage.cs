/*
 * Wraps one open MSI database handle and runs SQL against it through the Msi interop layer. The
 * constructors open the database into msiDatabase, which every other member uses and Dispose
 * closes, so the object must not be used after Dispose. Execute and ExecuteRecord run a statement
 * and commit straight after it. Query fetches result rows as raw record handles, and the vector
 * and scalar methods read field 1 of each row and free the handles. InsertFileStream adds a named
 * stream from a file to the _Streams table, but only when no stream of that name exists yet.
 */
using System;
using System.Collections;
using System.Text;
using conftool;

namespace Dialog.Win32	{
	/// MSI package processing. This file contains object MsiPackage.
	public class MsiPackage : IDisposable	{
		/// <summary>
		/// The field stays IntPtr.Zero if MsiOpenDatabase fails, and in that case the constructor
		/// has already thrown through Msi.check.
		/// </summary>
		protected IntPtr msiDatabase=IntPtr.Zero;

		/// <summary>
		/// readOnly true passes 0 as the persist value and false passes 1, which is the same value
		/// the one-argument constructor uses.
		/// </summary>
		public MsiPackage(string msiFile, bool readOnly)	{
			// open .msi

			Msi.check(Msi.MsiOpenDatabase(msiFile, readOnly?(IntPtr)0:(IntPtr)1, ref msiDatabase), "MsiOpenDatabase");
		}

		public MsiPackage(string msiFile)	{
			// open .msi
			Msi.check(Msi.MsiOpenDatabase(msiFile, (IntPtr)1, ref msiDatabase), "MsiOpenDatabase");
		}

		/// <summary>
		/// Each read builds a new MsiSummary over the same database handle.
		/// </summary>
		public MsiSummary SummaryInfo { 
			get { 
				return new MsiSummary(msiDatabase); 
			} 
		}

		/// <summary>
		/// Only the database handle is closed here; record handles that Query handed out stay open
		/// until their owners free them.
		/// </summary>
		public void Dispose()	{
			Msi.MsiCloseHandle(msiDatabase);
		}

		// execute sql script without parameters
		public void Execute(string sql)	{
			// A call with only the SQL text binds to this overload, and the view executes against
			// IntPtr.Zero, meaning no parameter record.
			this.ExecuteRecord(sql, IntPtr.Zero);
		}

		// execute sql using a record as parameter collection
		public void Execute(string sql, params object[] parameters)	{
			// The record gets one field per parameter, and MSI fields are numbered from 1, so
			// Execute(sql, "a", 5) sets field 1 to the string and field 2 to the integer.
			IntPtr record = Msi.MsiCreateRecord(parameters.Length);

			try	{
				Msi.checkPointer(record);

				for (int i = 0; i < parameters.Length; i++)	{
					object data = parameters[i];

					if (data is string)	{
						Msi.check(Msi.MsiRecordSetString(record, i +1, (string)data), "MsiRecordSetString");
					}
					else if(data is int)	{
						Msi.check(Msi.MsiRecordSetInteger(record, i + 1, (int)data), "MsiRecordSetInteger");
					}
					else	{
						// Any other type, null included, is rejected before the statement runs.
						throw new ApplicationException("Typ parametru pro SQL prikaz neni ani string ani int.");
					}
				}

				this.ExecuteRecord(sql, record);

			} finally	{
				// The record is freed even when ExecuteRecord throws; ExecuteRecord opens its own
				// view and never closes the record.
				Msi.free(record);
			}
		}


		/// <summary>
		/// Opens a view on the database, executes the query with the given
		/// record as parameters and commits the database.
		/// </summary>
		/// <param name="sql">The query string, see MSI SDK docs for more info</param>
		/// <param name="record">The record with parameters, or IntPtr.Zero</param>
		public void ExecuteRecord(string sql, IntPtr record)	{
			IntPtr msiView = IntPtr.Zero;

			try	{
					// The view must be opened before it can execute, and the commit runs only
					// after execution succeeds, so a failed statement reaches no commit in this
					// call.
					Msi.check(Msi.MsiDatabaseOpenView(msiDatabase, sql, ref msiView), "MsiDatabaseOpenView");
					Msi.checkSql(Msi.MsiViewExecute(msiView, record), sql);
					Msi.check(Msi.MsiDatabaseCommit(msiDatabase), "MsiDatabaseCommit");
				}
				finally	{
					Msi.free(msiView);
				}
		}

        public void InsertFileStream(string key, string streamFileName)
        {

            // This record serves only as the target of the fetch below and is freed in the outer
            // finally.
            IntPtr record = Msi.MsiCreateRecord(2);

            try
            {
                string sql = string.Format("SELECT * FROM _Streams WHERE `Name`='{0}'", key);

                Msi.checkPointer(record);

                IntPtr msiView = IntPtr.Zero;

                Msi.check(Msi.MsiDatabaseOpenView(msiDatabase, sql, ref msiView), "MsiDatabaseOpenView");

                try
                {
                    Msi.checkSql(Msi.MsiViewExecute(msiView, IntPtr.Zero), sql);
                    // A fetch result of 0 means a stream with this name already exists, and that
                    // is refused. 259, the value Query names ERROR_NO_MORE_ITEMS, means none
                    // exists and insertion goes on. Any other code is thrown by check.
                    int error = Msi.MsiViewFetch(msiView, ref record);

				if (error == 0)	{
					throw new ApplicationException(string.Format("Selalo volání Fetch při čtení ze Streams."));
				}

               	if (error != 259)	{
                    Msi.check(error, "MsiViewModify");
                }

                // A separate two-field record carries the new row: field 1 is the Name and field 2
                // is the data read from streamFileName.
                IntPtr recordStream = Msi.MsiCreateRecord(2);
                try
                {
                    Msi.check(Msi.MsiRecordSetString(recordStream, 1, key), "MsiRecordSetString");
                    Msi.check(Msi.MsiRecordSetStream(recordStream, 2, streamFileName), "MsiRecordSetStream");



                    // The view from the SELECT is reused to add the row, and the database is then
                    // committed so the stream persists.
                    Msi.check(Msi.MsiViewModify(msiView, 3, recordStream), "MsiViewModify");
                    Msi.check(Msi.MsiDatabaseCommit(msiDatabase), "MsiDatabaseCommit");

                }
                finally
                {
                    Msi.free(recordStream);
                }
                }
                finally
                {
                    Msi.free(msiView);
                }


            }
            finally
            {
                Msi.free(record);
            }
        }


		/// <summary>
		/// Execute a querry, return the results as a array of MsiRecord elements
		/// The caller is responsible for freeing the MsiRecords.
		/// </summary>
		/// <param name="sql">Sql command</param>
		/// <returns></returns>
		public IntPtr[] Query(string sql, params object[] parameters)	{
			const int ERROR_NO_MORE_ITEMS = 259;
			const int ERROR_SUCCESS = 0;

			IntPtr[] result = new IntPtr[0];
			IntPtr msiView = IntPtr.Zero;

			try	{
				//open a view on the database
				Msi.check(Msi.MsiDatabaseOpenView(msiDatabase, sql, ref msiView), "MsiDatabaseOpenView");

				// execute the view

				if (parameters.Length > 0)	{
					IntPtr record = Msi.MsiCreateRecord(parameters.Length);

					try	{
						Msi.checkPointer(record);

						for (int i = 0; i < parameters.Length; i++)
						{
							object data = parameters[i];

							if (data is string)
							{
								Msi.check(Msi.MsiRecordSetString(record, i + 1, (string)data), "MsiRecordSetString");
							}
							else if (data is int)
							{
								Msi.check(Msi.MsiRecordSetInteger(record, i + 1, (int)data), "MsiRecordSetInteger");
							}
							else
							{
								throw new ApplicationException("Typ parametru pro SQL prikaz neni ani string ani int.");
							}
						}

						Msi.checkSql(Msi.MsiViewExecute(msiView, record), sql);
					}
					finally	{
						// The parameter record is needed only by MsiViewExecute and is freed right
						// after it, even on failure.
						Msi.free(record);
					}
				}
				else	{
					Msi.checkSql(Msi.MsiViewExecute(msiView, IntPtr.Zero), sql);
				}

				// retrieve the results
				int iRes; Queue output = new Queue();
				// Each pass fetches one row, and the loop ends on the first nonzero code, so a
				// query with 3 rows makes 4 fetch calls, the last one returning
				// ERROR_NO_MORE_ITEMS.
				do	{
					IntPtr record = IntPtr.Zero;

					record = Msi.MsiCreateRecord(1);
					Msi.checkPointer(record);

					iRes = Msi.MsiViewFetch(msiView, ref record);

					switch (iRes)	{
						case ERROR_SUCCESS:
							output.Enqueue(record); // queue will be converted to an array and returned
							break;

						case ERROR_NO_MORE_ITEMS:
							Msi.free(record); // all records have been asked
							break;

						default:
							// On any other code the current record is freed and check throws, so
							// no result array is built.
							Msi.free(record);
							Msi.check(iRes, "MsiRecordGetString");
							break;
					}
				} 
				while (iRes == 0);
            
				// The Queue keeps fetch order, so result[0] is the first row the view returned.
				result = new IntPtr[output.Count];
				output.CopyTo(result, 0);
			}
			finally	{
				// release the view
				Msi.free(msiView);
			}

			return result;
		}

		/// <summary>
		/// This returns 0 when the query yields no rows, so a missing row and a stored 0 look the
		/// same; only field 1 of the first row is used.
		/// </summary>
		public int QueryScalarInt(string sql, params object[] parameters)	{
			int result = 0;

			int[] values = this.QueryIntVector(sql, parameters);
			if (values.Length > 0)	{
				result = values[0];
			}

			return result;
		}

		/// <summary>
		/// This returns null when there are no rows; any extra rows are still read and then
		/// discarded.
		/// </summary>
		public string QueryScalarString(string sql, params object[] parameters)	{
			string result = null;

			string[] values = this.QueryStringVector(sql, parameters);
			if (values.Length > 0)	{
				result = values[0];
			}

			return result;
		}

		public int[] QueryIntVector(string sql, params object[] parameters)	{
			ArrayList list = new ArrayList();
			// Each record handle from Query is freed right after its first field is read, which
			// takes over the freeing duty that Query leaves to its caller.
			foreach (IntPtr record in Query(sql, parameters))	{
				list.Add(Msi.MsiRecordGetInteger(record, 1));
				Msi.free(record);
			}

			int[] result = new int[list.Count];
			list.CopyTo(result);

			return result;
		}

		public string[] QueryStringVector(string sql, params object[] parameters)	{
			ArrayList list = new ArrayList();
			foreach (IntPtr record in Query(sql, parameters))	{
				string value = getStringFromMsiRecord(record, 1);

				list.Add(value);

				Msi.free(record);
			}

			string[] result = new string[list.Count];

			list.CopyTo(result);

			return result;
		}

		/// <summary>
		/// The read starts with a 1024-character guess. If MsiRecordGetString answers
		/// ERROR_MORE_DATA, it has already written the real length into valueLength, and the buffer
		/// grows to that length plus one for the terminator before a second read. For example, a
		/// 1500-character value returns 234 with valueLength 1500, the capacity becomes 1501, and
		/// the second call reads the whole value.
		/// </summary>
		private static string getStringFromMsiRecord(IntPtr record, int index)	{
			int valueLength = 1024; // first size for the struct
			StringBuilder valueRaw = new StringBuilder(valueLength + 1);
			int iRes = Msi.MsiRecordGetString(record, index, valueRaw, ref valueLength);
			if (iRes == Msi.ERROR_MORE_DATA)	{ //234
				//more data, try to read again !
				valueRaw.Capacity = valueLength + 1;
				valueLength = valueRaw.Capacity;
				iRes = Msi.MsiRecordGetString(record, index, valueRaw, ref valueLength);
			}
			// Any failure of the final read, including a second ERROR_MORE_DATA, throws here.
			Msi.check(iRes, "MsiRecordGetString");
			string value = valueRaw.ToString();
			return value;
		}

	}

}
