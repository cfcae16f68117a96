/*
 * Turns one of four full time zone names into its upper-case abbreviation, for example "Pacific
 * Standard Time" becomes "PST".
 */
using System;
using System.Collections.Generic;

namespace wlandroidui
{
    class TimeZoneHelper
    {
        public static string Abbreviation(string timezone)
        {
            var dict = new Dictionary<string, string>()
            {
                {"eastern standard time","est" },
                {"mountain standard time","mst" },
                {"central standard time","cst" },
                {"pacific standard time","pst" }
            };

            // Lower-casing the key makes the lookup case-insensitive; an unlisted name throws
            // KeyNotFoundException.
            return dict[timezone.ToLower()].ToUpper();
        }
    }
}
