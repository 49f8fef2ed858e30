/*
 * Looks up UI texts by key in one of three dictionaries chosen by the current thread's UI culture:
 * German, Japanese, or English for every other culture. Each dictionary is parsed from an embedded
 * UTF-8 resource on first use and kept for later calls. Get returns the key itself when no entry
 * exists, and unescapes backslash sequences in whichever string it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using Kwt.Properties;


namespace Kwt
{
    static class NLS
    {
        static private Dictionary<string, string> dictDE;
        static private Dictionary<string, string> dictEN;
        static private Dictionary<string, string> dictJP;

        ///<summary>
        /// Returns localized text for argument [name]
        ///</summary>
        public static string Get(string name)
        {
            string text = null;

            // Method called with empty argument?
            if (!String.IsNullOrEmpty(name))
            {
                // TryGetValue leaves text null for a missing key, which triggers the fallback
                // below.
                GetDictionary().TryGetValue(name, out text);
            }

            // fallback
            if (text == null)
            {
                // A missing key returns the key itself. For example, Get("MH_1") with no entry
                // yields "MH_1".
                text = name;
            }

            // unescape embedded escape chars
            text = System.Text.RegularExpressions.Regex.Unescape(text);

            return text;
        }

        private static Dictionary<string, string> GetDictionary()
        {
            // Matches the exact culture name, so "de-AT" or a bare "ja" falls through to the
            // English texts.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "de-DE":
                    if (dictDE == null)
                    {
                        dictDE = ReadDictionaryFile(Encoding.UTF8.GetString(Resources.texts_de));
                    }
                    return dictDE;
                case "ja-JP":
                    if (dictJP == null)
                    {
                        dictJP = ReadDictionaryFile(Encoding.UTF8.GetString(Resources.texts_ja));
                    }
                    return dictJP;
                default:
                    if (dictEN == null)
                    {
                        dictEN = ReadDictionaryFile(Encoding.UTF8.GetString(Resources.texts));
                    }
                    return dictEN;
            }
        }

        ///<summary>
        /// Read language file into a dictionary
        /// Format is key=value
        ///</summary>
        private static Dictionary<string, string> ReadDictionaryFile(string resource)
        {
            string dataLine;
            StringComparison ignoreCase = StringComparison.OrdinalIgnoreCase;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            StringReader textreader = new StringReader(resource);

            try
            {
                while ((dataLine = textreader.ReadLine()) != null)
                {
                    // Skips blank lines, lines without "=", and comment lines starting with ";",
                    // "#" or "'".
                    if (!String.IsNullOrEmpty(dataLine) &&
                        dataLine.Contains("=") &&
                        !dataLine.StartsWith(";", ignoreCase) &&
                        !dataLine.StartsWith("#", ignoreCase) &&
                        !dataLine.StartsWith("'", ignoreCase))
                    {
                        // Splits at the first "=", so values may contain "=". For example, "A =
                        // x=y" gives key "A" and value "x=y".
                        int pos = dataLine.IndexOf("=", ignoreCase);
                        string key = dataLine.Substring(0, pos).Trim();
                        string value = dataLine.Substring(pos + 1).Trim();
                        // remove quotes
                        if ((value.StartsWith("\"", ignoreCase) && value.EndsWith("\"", ignoreCase)) ||
                            (value.StartsWith("'", ignoreCase) && value.EndsWith("'", ignoreCase)))
                        {
                            // Strips one pair of matching outer quotes, so "\"Hello\"" becomes
                            // Hello.
                            value = value.Substring(1, value.Length - 2);
                        }

                        // Add throws on a repeated key, so every key in a resource must be unique.
                        // Keys are compared case-sensitively.
                        dictionary.Add(key, value);
                    }
                }
            }
            finally
            {
                if (textreader != null)
                {
                    textreader.Dispose();
                }
            }
            return dictionary;
        }
    }
}
