/*
 * Queries Active Directory for person entries and turns each hit into an AuthInfo. Each
 * constructor sets up one DirectorySearcher for a domain, with a filter that is either given,
 * built from an object guid, or matches every person. FindAll or FindOne then run that search and
 * map each result entry's name, email and guid attributes through loadAuthInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;

namespace valvivex.servercore
{
    public class LdapLookup : IDisposable
    {
        private AdConfig adConfig;
        private DirectorySearcher searcher;
        


        const String OBJECTGUID = "objectguid";
        const String MAIL = "mail";
        const String SN = "sn";
        const String GIVENNAME = "givenname";
        const String DISPLAYNAME = "displayname";



        /// <summary>
        /// The filter is used verbatim, and a null adConfig throws. Binding passes a null user and
        /// password, so the search runs as the current process identity, with secure
        /// authentication, delegation and read-only servers allowed. The subtree search follows
        /// every referral and loads only the five listed attributes.
        /// </summary>
        public LdapLookup(AdConfig adConfig, String filter)
        {

            if (adConfig==null)
            {
                throw new ArgumentNullException("adConfig");
            }
            this.adConfig = adConfig;

            String[] propertiesToLoad = {
                 DISPLAYNAME,
                 OBJECTGUID,
                 GIVENNAME,
                 SN,
                 MAIL
            };

            DirectoryEntry entry = new DirectoryEntry(String.Format("LDAP://{0}", adConfig.DomainName),
                                                       null,
                                                       null,
                                                        AuthenticationTypes.Secure
                                                       |AuthenticationTypes.Delegation
                                                       |AuthenticationTypes.ReadonlyServer);

            searcher = new DirectorySearcher(entry);


            searcher.SearchScope = SearchScope.Subtree;
            searcher.ReferralChasing = ReferralChasingOption.All;
            searcher.PropertiesToLoad.AddRange(propertiesToLoad);
            searcher.Filter = filter;
        }


        public LdapLookup(AdConfig adConfig, Guid ObjectGuid)
            : this(adConfig, filterForObjectGuid(ObjectGuid))
        {
        }

        public LdapLookup(AdConfig adConfig) : this(adConfig, @"ObjectClass=person") 
        {
            this.adConfig = adConfig;
        }
            
        /// <summary>
        /// Writes each of the 16 bytes from Guid.ToByteArray as a backslash and two lowercase hex
        /// digits, the escape form LDAP filters use for binary values. Byte 0x0A becomes \0a, and
        /// the whole value is 48 characters. This byte order is the inverse of new Guid(byte[]) in
        /// loadAuthInfo, so a guid read there maps back to the same filter.
        /// </summary>
        private static String filterForObjectGuid(Guid ObjectGuid)
        {
            String hex = String.Join("", Array.ConvertAll<Byte, String>(ObjectGuid.ToByteArray(), b => String.Format(@"\{0:x2}", b)));

            return String.Format(@"(&(ObjectClass=person)((objectGUID={0})))", hex);
        }

        public void Dispose()
        {
            //nothing to dispose
        }




        /// <summary>
        /// Attribute names are compared in lower case, so the case the directory returns them in
        /// does not matter. An absent or null attribute leaves its AuthInfo field unset, and
        /// objectGUID must arrive as a byte array for the cast and Guid constructor.
        /// </summary>
        private static AuthInfo loadAuthInfo(DirectoryEntry directoryEntry)
        {
            AuthInfo authInfo = new AuthInfo();

            foreach (PropertyValueCollection pvc in directoryEntry.Properties)
            {
                // displayname (English description)
                if (DISPLAYNAME.Equals(pvc.PropertyName.ToLowerInvariant())
                    && (null != pvc.Value))
                {
                    authInfo.FullName = pvc.Value.ToString();
                }

                //objectguid                 
                if (OBJECTGUID.Equals(pvc.PropertyName.ToLowerInvariant())
                    && (null != pvc.Value))
                {
                    authInfo.Guid = new Guid((byte[])pvc.Value);
                }


                //givenname -> firstname
                if (GIVENNAME.Equals(pvc.PropertyName.ToLowerInvariant())
                    && (null != pvc.Value))
                {
                    authInfo.FirstName = pvc.Value.ToString();
                }
                //sn
                if (SN.Equals(pvc.PropertyName.ToLowerInvariant())
                    && (null != pvc.Value))
                {
                    authInfo.LastName = pvc.Value.ToString();
                }
                //mail
                if (MAIL.Equals(pvc.PropertyName.ToLowerInvariant())
                    && (null != pvc.Value))
                {
                    authInfo.Email = pvc.Value.ToString();
                }
            }

            return authInfo;
        }

        public AuthInfo[] FindAll()
        {
            Queue<AuthInfo> authInfos = new Queue<AuthInfo>();
            // The using block disposes the result collection. Entries keep the order the searcher
            // returns them, and a search with no hits gives an empty array.
            using (SearchResultCollection src = searcher.FindAll())
            {
                if (null != src)
                {
                    foreach (SearchResult validationAdSearchResult in src)
                    {
                        DirectoryEntry validationAdSearchResultEntry = validationAdSearchResult.GetDirectoryEntry();
                        
                        AuthInfo authInfo = loadAuthInfo(validationAdSearchResultEntry);

                        authInfos.Enqueue(authInfo);
                    }
                }
            }

            return authInfos.ToArray();
        }


        /// <summary>
        /// Returns null when nothing matches. When several entries match, only the single result
        /// the searcher returns is mapped.
        /// </summary>
        public AuthInfo FindOne()
        {

            AuthInfo authInfo;
            SearchResult validationAdSearchResult = searcher.FindOne();

            if (validationAdSearchResult != null &&
                validationAdSearchResult.GetDirectoryEntry() != null)
            {

                DirectoryEntry validationEntry = validationAdSearchResult.GetDirectoryEntry();

                authInfo = loadAuthInfo(validationEntry);

            }
            else
            {
                authInfo = null;
            }

            return authInfo;
        }
    }
}
