/*
 * Replaces each run of non-ASCII characters with one hyphen, so "Grüße" becomes "Gr-e". Null stays
 * null.
 */
using System.Text.RegularExpressions;

namespace Gltf.Net.Schema
{
    public static class Utilities
    {
        public static string Sanitized(this string s)
        {
            return s == null ? null : Regex.Replace(s, @"[^\x00-\x7F]+", "-");
        }
    }
}
