/*
 * Query-string helpers built on HttpUtility.ParseQueryString: one rebuilds a URL keeping only
 * allowed arguments, the other reads a single argument.
 */
using System;
using System.Collections.Specialized;
using System.Web;

namespace LorriMex
{
    public class InternetUtils
    {
        /// <summary>
        /// Keeps everything up to '?' and re-appends allowed keys in ValidQueryArgs order with
        /// URL-encoded values; e.g. "a?x=1&amp;y=2&amp;x=3" with [x] gives "a?x=1&amp;x=3", and
        /// with no match the result ends in '?'.
        /// </summary>
        public static string RestrictQueryArgs(string Url, StringList ValidQueryArgs)
        {
            int p = Url.IndexOf('?');
            bool added = false;

            if (p == -1 || p==Url.Length)
                return Url;

            string SafeUrl = Url.Substring(0, p+1);
            NameValueCollection QueryArgs = HttpUtility.ParseQueryString(Url.Substring(p));

            foreach (string Key in ValidQueryArgs)
            {
                if (QueryArgs[Key] != null)
                {
                    foreach (string Value in QueryArgs.GetValues(Key))
                    {
                        if (added) SafeUrl += "&";
                        SafeUrl += Key + "=" + HttpUtility.UrlEncode(Value);
                        added = true;
                    }
                }
            }

            return SafeUrl;
        }

        /// <summary>
        /// Returns null when there is no '?' or the key is absent; repeated keys come back
        /// comma-joined.
        /// </summary>
        public static string ReturnQueryArg(string Url, string Key)
        {
            int p = Url.IndexOf('?');

            if (p == -1 || p == Url.Length)
                return null;

            NameValueCollection QueryArgs = HttpUtility.ParseQueryString(Url.Substring(p));

            return QueryArgs[Key];
        }
    }
}
