/*
 * Wraps another database collection and shows only the databases that the user's backup type
 * selects, passing each request on to the inner collection. A name passes when it is the global
 * "postgres" database for GeneralOnly, or the name generated from the chosen DbId for the
 * one-database types. For All and any other type, every name except "postgres" passes. Manifests
 * of matching names come back wrapped, so their aisUrl carries the user's G2 server URL. ToString
 * lists the visible databases with their type and URL.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using valvivex.lib;
using ixberen;
using valvivex.lib.backup;

namespace altetro
{
    /// <summary>
    /// Composite pattern to IDatabaseCollection. This filter will return databases matched to a user choice criteria.
    /// </summary>
    public class FilteredDatabaseCollection : IDatabaseCollection
    {
        const String GLOBAL_DATABASE_NAME = "postgres";

        /// <summary>
        /// This is the source of every name and manifest. The filter adds no entries of its own.
        /// </summary>
        IDatabaseCollection inner;

        IUserChoice userChoice;

        public FilteredDatabaseCollection(IDatabaseCollection inner, IUserChoice userChoice)
        {
            this.inner = inner;
            this.userChoice = userChoice;
        }

        public IEnumerable<String> DbNames
        {
            get
            {
                // The query is deferred, so the predicate runs again on each enumeration. Changes
                // in the inner collection or in the user choice show on the next pass.
                return from dbName in inner.DbNames
                             where matchDbNameDbIdPredicate(dbName)
                             select dbName;
            }
        }

        public IDatabaseAisInfo GetManifestForDbName(string dbName)
        {
            var result = inner.GetManifestForDbName(dbName);
            // A name that fails the filter still gets the inner manifest, only without the
            // wrapper.
            if (matchDbNameDbIdPredicate(dbName))
            {
                result = new DatabaseAisInfoWrapper(result, userChoice.G2ServerUrl);
            }

            return result;
        }


        public override string ToString()
        {
            // Two databases give "db1|type1|url1^db2|type2|url2". A null manifest adds an empty
            // entry between the separators.
            var entries = DbNames.Select(dbName => GetManifestForDbName(dbName)).Select(w => w == null ? String.Empty : String.Format("{0}|{1}|{2}", w.DbName, w.AisType, w.AisUrl)).ToArray();

            return string.Join("^", entries);
        }

        /// <summary>
        /// The one-database types (G3AIS, OneDbData, OneDbBase, DbidOnly, RestoreDbidOnly) read DbId.Value, which throws if no DbId was chosen;
        /// unknown backup types fall back to the "All" rule.
        /// </summary>
        bool matchDbNameDbIdPredicate(String dbName)
        {
            bool result;
            switch (userChoice.BackupType)
            {
                case BackupType.GeneralOnly:
                    result = GLOBAL_DATABASE_NAME.Equals(dbName);
                    break;
                case BackupType.G3AIS:
                case BackupType.OneDbData:
                case BackupType.OneDbBase:
                case BackupType.DbidOnly:
                case BackupType.RestoreDbidOnly:
                    result = DatabaseAisInfoHelper.GenerateDbName(userChoice.DbId.Value).Equals(dbName);
                    break;
                case BackupType.All:
                default:
                    // With names "postgres" and "db_x", All yields only "db_x".
                    result = !GLOBAL_DATABASE_NAME.Equals(dbName);
                    break;
            }
            return result;
        }


        /// <summary>
        /// Wraps orig IDatabaseAisInfo instance. Substitutes aisUrl value (in Doc property) by a value from user Choice.
        /// </summary>
        public class DatabaseAisInfoWrapper : IDatabaseAisInfo
        {
            XmlDocument doc;

            IDatabaseAisInfo inner;

            public DatabaseAisInfoWrapper(IDatabaseAisInfo inner, String g2serverUrl)
            {
                this.inner = inner;
                // do not regenerate doc ...
                if (String.IsNullOrWhiteSpace(g2serverUrl))
                {
                    // For a blank URL, the wrapper shares the inner document object itself, so a
                    // change to either is seen through both.
                    doc = this.inner.Doc;
                    return;
                }

                // ... generate a new Doc instance
                doc = this.inner.Doc.CloneNode(true) as XmlDocument;

                // The deep clone above keeps the inner document untouched. Only an existing,
                // non-empty aisUrl text is replaced, so a document without that node gets no URL.
                var nodeG2ServerUrl = doc.SelectSingleNode("/aisDb/aisUrl/text()");
                if (nodeG2ServerUrl != null && !String.IsNullOrEmpty(nodeG2ServerUrl.Value))
                {
                    nodeG2ServerUrl.Value = g2serverUrl.Trim();
                }
            }

            public string AisType
            {
                get { return inner.AisType; }
            }

            public Uri AisUrl
            {
                get
                {

                    Uri result = null;

                    // The URL is read from what NormalizeAisUrl returns, not from doc directly.
                    var normalizedDoc = valvivex.servermanager.LdapToolbox.NormalizeAisUrl(Doc);

                    var nodeAisUrl = normalizedDoc.SelectSingleNode("/aisDb/aisUrl/text()");
                    if (nodeAisUrl != null && !String.IsNullOrEmpty(nodeAisUrl.Value))
                    {
                        // The Uri constructor throws for a value that is not an absolute URI.
                        // Missing or empty text yields null instead.
                        result = new Uri(nodeAisUrl.Value);
                    }

                    return result;
                }
            }

            public Guid Dbid
            {
                get { return inner.Dbid; }
            }

            public string DbName
            {
                get { return inner.DbName; }
            }

            public XmlDocument Doc
            {
                get { return doc; }
            }
        }

    }
}
