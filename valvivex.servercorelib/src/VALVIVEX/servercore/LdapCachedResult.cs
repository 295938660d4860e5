/*
 * Keeps one whole directory listing sorted in memory and serves paged, filtered walks through it
 * instead of querying the directory again. The constructor builds a sorted list without duplicates
 * using the nested comparer. Find walks forward or backward from an anchor entry, and FindCount
 * cuts that walk to a page size. IsExpired lets a caller decide, from the creation time, when to
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace valvivex.servercore
{
    /**
     * uchovava jeden cely ldap zoznam (cely domain)
     * a je fialternou k plnohodnotnemu vyhladavaniu v ldap
     * */
    public class LdapCachedResult
    {
        /// <summary>
        /// Orders entries by an upper-cased key of last name, first name, full name, email and guid
        /// joined with \0, so sorting is by last name first. A null entry sorts before every
        /// non-null one.
        /// </summary>
        private class Comparer: IComparer<AuthInfo>
        {

            public static String GenerateKey (AuthInfo authInfo)
            {
                String key = String.Format("{0}\0{1}\0{2}\0{3}\0{4}\0",
                                            authInfo.LastName,
                                            authInfo.FirstName,
                                            authInfo.FullName,
                                            authInfo.Email,
                                            authInfo.Guid
                    ).ToUpperInvariant();
                return key;
            }
            #region IComparer<AuthInfo> Members

            public int Compare(AuthInfo x, AuthInfo y)
            {
                int retval;
                if ((null == x) && (null == y))
                    retval = 0;
                else if (null == x)
                    retval = -1;
                else if (null == y)
                    retval = 1;
                else
                {
                    // MUST be ASCII (byte for byte) compare
                    retval = GenerateKey(x).CompareTo(GenerateKey(y));
                }
                return retval;
            }

            #endregion
        }
   
        private List<AuthInfo> authInfos = new List<AuthInfo>();
        /// <summary>
        /// Construction time in UTC, the only input to IsExpired.
        /// </summary>
        private DateTime created = DateTime.UtcNow;
       
        /// <summary>
        /// Each entry goes in at its binary-search insertion point, which keeps the list sorted. An
        /// entry whose key equals one already present is skipped, so the first occurrence of a
        /// duplicate wins.
        /// </summary>
        public LdapCachedResult(IEnumerable<AuthInfo> authInfos)
        {
            Comparer cmp = new Comparer();

            foreach (AuthInfo authInfo in authInfos)
            {
                int i = this.authInfos.BinarySearch(authInfo, cmp);
                if (i < 0)
                    this.authInfos.Insert(~i, authInfo);
            }
        }

        /// <summary>
        /// A null or empty filter matches everything. Otherwise this is a case-insensitive
        /// substring test over last name, first name, full name and email joined by \0, so "SMI"
        /// matches a last name "Smith". The guid is not searched.
        /// </summary>
        public static bool MatchFilter (String filter, AuthInfo authInfo)
        {
            bool match_filter = false;
            if (!String.IsNullOrEmpty(filter))
            {
                String key = String.Format("{0}\0{1}\0{2}\0{3}\0",
                                            authInfo.LastName, authInfo.FirstName, authInfo.FullName, authInfo.Email).ToUpperInvariant();

                if (key.ToUpperInvariant().Contains(filter.ToUpperInvariant())) // find if contains filtered value
                    match_filter = true;
            }
            else
            {
                match_filter = true;
            }
            return match_filter;
        }

        /// <summary>
        /// Runs lazily: nothing, including the Direction check, executes until the result is
        /// enumerated. The anchor itself is never returned. For the list [A, C, E], anchor C sits
        /// at index 1, so Next starts at E and Previous at A. Anchor D is absent and BinarySearch
        /// returns ~2, so Next starts at E and Previous at C. A null anchor sorts below everything,
        /// so Next begins at the first entry.
        /// </summary>
        public IEnumerable<AuthInfo> Find (String filter, AuthInfo firstAuthInfo, Direction Direction)
        {
            int i;
            Comparer cmp = new Comparer();
            int idx = authInfos.BinarySearch(firstAuthInfo, cmp);
            int firstIndex;

            String filterKey = (null==filter)? null : filter.ToUpperInvariant();
            switch (Direction)
            {
                case Direction.Next:
                    if (idx < 0)
                        firstIndex = ~idx;
                    else // if (idx >= 0)
                        firstIndex = idx + 1;
                    for (i=firstIndex; i < authInfos.Count; i++)
                    {
                        
                        AuthInfo each_authInfo = authInfos[i];                        
                        if (MatchFilter(filter,each_authInfo ) )
                            yield return each_authInfo;    
                    }                    
                    break;
                case Direction.Previous:
                    if (null == firstAuthInfo)
                        firstIndex = authInfos.Count - 1;  // FIRST
                    else if (idx == -1)
                        firstIndex = -1;
                    else if (idx < 0)
                        firstIndex = ~idx - 1;
                    else // if (idx >= 0)
                        firstIndex = idx - 1;
                    for (i = firstIndex; i >= 0; i--)
                    {

                        AuthInfo each_authInfo = authInfos[i];
                                                   
                        if (MatchFilter(filter, each_authInfo))
                            yield return each_authInfo;                        
                    }                    
                    break;
                default:
                    throw new ArgumentNullException("Direction", "Direction nenabyva ocekavane hodnoty");
            }            
        }

        /// <summary>
        /// Stops enumerating Find once count items are collected. Because the check follows the
        /// first add, a count of zero or less still returns one item when any entry matches.
        /// </summary>
        public AuthInfo[] FindCount (String filter, AuthInfo firstAuthInfo, Direction direction, int count)
        {
            AuthInfo[] resultSet;

            Queue<AuthInfo> authInfos = new Queue<AuthInfo>();
            int found_count=0;

            foreach (AuthInfo each_authInfo in Find(filter, firstAuthInfo,direction))
            {
                authInfos.Enqueue(each_authInfo);
                if  ((++ found_count) >= count)
                    break;
            }
            resultSet = authInfos.ToArray();            
            return resultSet;
        }

        /// <summary>
        /// maxDocumentAge is in seconds. With 300 and creation at 10:00:00 UTC, this turns true
        /// just after 10:05:00.
        /// </summary>
        public bool IsExpired (int maxDocumentAge)
        {
            // Document outdated or not (document age < now)
            return created.AddSeconds(maxDocumentAge) < DateTime.UtcNow;
        }


         

    }
}
