using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Data;
using System.IO;
using valvivex.clickbox.logger;

namespace valvivex.clickbox
{
	/// <summary>
	/// Třída s uloženými daty.
	/// </summary>
	class UserPreferences : IUserPreferencesPersistor
	{
		private string _fileName;

		/// <summary>
		/// Vytvoří instanci třídy <see cref="UserPreferences"/>.
		/// </summary>
		/// <param name="fileName">Jméno souboru, kam se mají data ukládat.</param>
		public UserPreferences(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}

			_fileName = fileName;
			// The schema is built before LoadData so that ReadXml fills these tables rather than
			// inferring new ones.
			DataSet dataSet = new DataSet("Configuration");
			// Config holds one row per key, written as its Key attribute.
			DataTable dtConfig = dataSet.Tables.Add("Config");
			dtConfig.Columns.Add("Key", typeof(string)).ColumnMapping = MappingType.Attribute;
			dtConfig.PrimaryKey = new System.Data.DataColumn[] { dtConfig.Columns["Key"] };

			// Data holds the name/value pairs. Key is hidden because the nested relation writes
			// each row inside its Config element, and Key is recovered from that parent on read.
			DataTable dtData = dataSet.Tables.Add("Data");
			dtData.Columns.Add("Key", typeof(string)).ColumnMapping = MappingType.Hidden;
			dtData.Columns.Add("Name", typeof(string)).ColumnMapping = MappingType.Attribute;
			dtData.Columns.Add("Value", typeof(string)).ColumnMapping = MappingType.Attribute;
			// The composite primary key rejects a second row with the same key and name.
			dtData.PrimaryKey = new System.Data.DataColumn[] { dtData.Columns["Key"], dtData.Columns["Name"] };
			// This relation requires the parent Config row to exist before a Data row with that
			// key is added.
			dtData.ParentRelations.Add(dtConfig.Columns["Key"], dtData.Columns["Key"]).Nested = true;

			_dt = dtData;
			LoadData();
		}

		/// <summary>
		/// Uloží všechna data do souboru.
		/// </summary>
		public void Save()
		{
			SaveData();
		}

		/// <summary>
		/// Smaže všechna data v souboru.
		/// </summary>
		public void DeleteAll()
		{
			// Only the file is removed. Rows already in memory remain, and a later Save writes
			// them again.
			DeleteIsolatedStorageFile();
		}

		private DataTable _dt;

		/// <summary>
		/// Collection of data atributes.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="name">Attribute name.</param>
		/// <returns>Attribute value.</returns>
		/// <remarks>If the requested attribute doesn't exist, null is returned.</remarks>
		public string this[string key, string name]
		{
			get
			{
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException("key");
				}

				if (string.IsNullOrEmpty(name))
				{
					throw new ArgumentNullException("name");
				}

				// All table access goes through _lockObj, since DataTable is not safe for
				// concurrent writes.
				lock (_lockObj)
				{
					DataRow dr = FindRow(key, name);
					if (dr != null)
					{
						return dr["Value"].ToString();
					}
					else
					{
						return null;
					}
				}
			}
			set
			{
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException("key");
				}

				if (string.IsNullOrEmpty(name))
				{
					throw new ArgumentNullException("name");
				}

				lock (_lockObj)
				{
					DataRow dr = FindRow(key, name);
					if (dr != null)
					{
						// Assigning null deletes the attribute. Assigning null to a missing
						// attribute does nothing.
						if (value == null)
						{
							_dt.Rows.Remove(dr);
						}
						else
						{
							dr["Value"] = value;
						}
					}
					else
					{
						if (value != null)
						{
							DataTable tableK = _dt.ParentRelations[0].ParentTable;
							// Single quotes are doubled so the key stays inside the filter
							// literal, e.g. O'Neil becomes 'O''Neil'.
							if (tableK.Select(string.Format("[Key]='{0}'", key.Replace("'", "''"))).Length < 1)
							{
								// Added first, because the relation constraint would reject the
								// Data row if no Config row had this key.
								tableK.Rows.Add(new object[] { key });
							}
							_dt.Rows.Add(new object[] { key, name, value });
						}
					}
				}
			}
		}

		/// <summary>
		/// Return reference to UserPreferencesKeyWrapper.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <returns>Reference to UserPreferencesKeyWrapper.</returns>
		public UserPreferencesKeyWrapper this[string key]
		{
			get
			{
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException("key");
				}

				// A new wrapper is created on every call. It holds only the key, so all wrappers
				// for a key read and write the same rows.
				return new UserPreferencesKeyWrapper(this, key);
			}
		}

		#region private methods

		private void LoadData()
		{
			lock (_lockObj)
			{
				// Each user and assembly has its own store, so the file name is resolved within
				// that scope.
				using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
				{
					try
					{
						// A FileNotFoundException is swallowed, so a first run starts with empty
						// tables.
						using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.Read, isoStore))
						{
							_dt.DataSet.ReadXml(isoStream);
						}
					}
					catch (FileNotFoundException)
					{
					}
				}
			}
		}

		private void SaveData()
		{
			lock (_lockObj)
			{
				using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
				{
					// Create truncates an existing file, so each save rewrites the whole content.
					using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(_fileName, FileMode.Create, FileAccess.Write, FileShare.Read, isoStore))
					{
						// Only data is written. The schema comes from the constructor on each
						// load.
						_dt.DataSet.WriteXml(isoStream, XmlWriteMode.IgnoreSchema);
					}
				}
			}
		}

		private void DeleteIsolatedStorageFile()
		{
			lock (_lockObj)
			{
				using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
				{
					isoStore.DeleteFile(_fileName);
				}
			}
		}

		private DataRow FindRow(string key, string name)
		{
			DataRow[] drList = _dt.Select(string.Format("[Key]='{0}' AND [Name]='{1}'", key.Replace("'", "''"), name.Replace("'", "''")));
			// Zero matches returns null. More than one match throws InvalidOperationException.
			if (drList.Length == 1)
			{
				return drList[0];
			}
			else if (drList.Length == 0)
			{
				return null;
			}
			else
			{
				throw new InvalidOperationException(string.Format("Invalid count of records {0} for key='{1}' and name='{1}'.", drList.Length, key, name));
			}
		}

		#endregion

		/// <summary>
		/// The field initializer runs before the constructor body, so LoadData can already lock on
		/// this object.
		/// </summary>
		private object _lockObj = new object();
	}

	/// <summary>
	/// Wrapper aroud UserPrefereces the actual key and get/set methods for certain types.
	/// </summary>
	class UserPreferencesKeyWrapper
	{
		private UserPreferences _up;

		private string _key;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="userPreferences">UserPreferences class where changed data is stored.</param>
		/// <param name="key">Key.</param>
		public UserPreferencesKeyWrapper(UserPreferences userPreferences, string key)
		{
			if (userPreferences == null)
			{
				throw new ArgumentNullException("userPreferences");
			}

			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException("key");
			}

			_up = userPreferences;
			_key = key;
		}

		#region general methods

		/// <summary>
		/// Saves all the dirty Preferences in this session to the Preferences.
		/// </summary>
		public void Save()
		{
			// Saves every key in the owning UserPreferences, not only this wrapper's key.
			_up.Save();
		}

		/// <summary>
		/// Collection of data atributes.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <returns>Attribute value.</returns>
		/// <remarks>If the requested attribute doesn't exist, null is returned.</remarks>
		public string this[string name]
		{
			get
			{
				if (string.IsNullOrEmpty(name))
				{
					throw new ArgumentNullException("name");
				}

				return _up[_key, name];
			}
			set
			{
				if (string.IsNullOrEmpty(name))
				{
					throw new ArgumentNullException("name");
				}

				_up[_key, name] = value;
			}
		}

		/// <summary>
		/// Set Null value of attribute.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		public void SetNullValue(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			// Same as assigning null through the indexer: the attribute row is removed.
			_up[_key, name] = null;
		}

		#endregion

		#region type specific methods

		/// <summary>
		/// Set value of attribute that is Rectangle.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <param name="value">Value.</param>
		public void SetValue(string name, System.Drawing.Rectangle value)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			_up[_key, name] = ConversionHelper.ToString(value);
		}

		/// <summary>
		/// Get value of attribute that is Rectangle.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <returns>Value.</returns>
		public System.Drawing.Rectangle? GetRectangleValue(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			string strRectangle = _up[_key, name];
			// An empty stored string counts as missing, so null is returned instead of parsing it.
			if (string.IsNullOrEmpty(strRectangle))
			{
				return null;
			}
			else
			{
				return ConversionHelper.ToRectangle(strRectangle);
			}
		}

		/// <summary>
		/// Set value of attribute that is FormWindowState.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <param name="value">Value.</param>
		public void SetValue(string name, System.Windows.Forms.FormWindowState value)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			_up[_key, name] = ConversionHelper.ToString(value);
		}

		/// <summary>
		/// Get value of attribute that is FormWindowState.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <returns>Value.</returns>
		public System.Windows.Forms.FormWindowState? GetFormWindowStateValue(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			string strFormWindowState = _up[_key, name];
			if (string.IsNullOrEmpty(strFormWindowState))
			{
				return null;
			}
			else
			{
				return ConversionHelper.ToFormWindowState(strFormWindowState);
			}
		}

		/// <summary>
		/// Set value of attribute that is SizeF.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <param name="value">Value.</param>
		public void SetValue(string name, System.Drawing.SizeF value)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			_up[_key, name] = ConversionHelper.ToString(value);
		}

		/// <summary>
		/// Get value of attribute that is SizeF.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <returns>Value.</returns>
		public System.Drawing.SizeF? GetSizeFValue(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			string strSize = _up[_key, name];
			if (string.IsNullOrEmpty(strSize))
			{
				return null;
			}
			else
			{
				return ConversionHelper.ToSizeF(strSize);
			}
		}


		/// <summary>
		/// Set value of attribute that is boolean.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <param name="value">Value.</param>
		public void SetValue(string name, bool value)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			_up[_key, name] = ConversionHelper.ToString(value);
		}

		/// <summary>
		/// Get value of attribute that is boolean.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <returns>Value.</returns>
		public bool? GetBooleanValue(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			string value = _up[_key, name];
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}
			else
			{
				return ConversionHelper.ToBoolean(value);
			}
		}

		#endregion
	}
}
