/*
 * Derives a new Guid from an existing one by shifting only its fourth hyphen-separated group by a
 * number computed from a date and a label. The other four groups are copied unchanged.
 */
using System;
using System.Linq;

namespace VALVIVEX.Tools
{
    public class GuidTools
    {
        /// <summary>
        /// GUID = 550e8400-e29b-41d4-a716-446655440000
        /// DATE = 1.12.2000
        /// LABEL = member
        /// 6ba7b811-9dad-11d1-80b4-00c04fd430c8 + 01/12/2000 = 746755da-9dad-11d1-80b4-00c04fd430c8
        /// 6ba7b812-9dad-11d1-80b4-00c04fd430c8 + 01/12/2000 + member = 0446E067-9DAD-11D1-80B4-00C04FD430C8
        /// </summary>
        /// <param name="date">Doktor licence validation date</param>
        /// <param name="label">Doktor eans licence label</param>
        /// <param name="guid">Standart GUID</param>
        /// <returns>модифицированный GUID для obr</returns>
        public static Guid GenereteGuidByDateStringGuid(DateTime date, string label, Guid guid)
        {
            Guid myGuid = Guid.Empty;
            int load = 0;
            string retString = String.Empty;

            // guid.ToString() uses the five-group hyphenated format, and load counts the groups 0
            // to 4, so only load 3, the fourth group, is modified.
            foreach (string block in guid.ToString().Split('-'))
            {
                if (load == 3)
                {
                    // Example: group "a716" (42774), date 1.12.2000 (1 + 2000 + 12 = 2013) and
                    // label "ab" (97 + 98 = 195) give 44982, written as "AFB6". A null label
                    // throws here, and an empty one adds 0.
                    int lebel_sum = label.ToCharArray().Select(x => ((int)x)).Sum();
                    int date_sum = date.Day + date.Year + date.Month;
                    string mod_block = (Convert.ToInt32(block, 16) + date_sum + lebel_sum).ToString("X4");
                    // A sum above 0xFFFF has five hex digits and the leading four are kept, so
                    // "ffff" plus 2013 is 0x107DC and becomes "107D".
                    if (mod_block.Length > 4)
                    {
                        mod_block = mod_block.Substring(0, 4);
                    }
                    retString = string.Format("{0}-{1}", retString, mod_block);
                }
                else
                {
                    if (string.IsNullOrEmpty(retString))
                    {
                        retString = block;
                    }
                    else
                    {
                        retString = string.Format("{0}-{1}", retString, block);
                    }
                }
                load++;
            }

            Guid.TryParse(retString, out myGuid);
            return myGuid;
        }
    }
}
