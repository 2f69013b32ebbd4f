/*
 * Provides string helpers for repeating text and escaping braces.
 */
using System;

namespace SeldaFen.Engine.ScriptBase
{
    public static class StringExtensions
    {
        public static string Repeat(this string text, int times)
        {
            // "ab".Repeat(3) builds "000" and replaces each zero, giving "ababab".
            return "".PadRight(times, '0').Replace("0", text);
        }
        
        private static readonly string PlaceHolder=Guid.Empty.ToString();
        
        public static string RawText(this string text)
        {
            // The placeholder keeps the "{{}" added for "{" away from the "}" step: "a{b}" becomes
            // "a{{}b{}}".
            return text.Replace("{", PlaceHolder).Replace("}", "{}}").Replace(PlaceHolder, "{{}");
        }
    }
}
