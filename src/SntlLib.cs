/*
 * Static helpers that check text against the printable ASCII range or a fixed allowed-character
 * set, test list membership with one exempt value, parse dates under en-US rules, and pump the
 * Windows message queue. The methods are independent and share only the allowed-character string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public static class SntlLib
    {
        /// <summary>
        /// Letters, digits, the listed punctuation and space; anything else, such as a tab, fails
        /// IsAlphaTagChar.
        /// </summary>
        static private string ValidCharacters = @"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890" + @"!@#$%&*()-/<>.? ";
        public static bool IsAsciiString(string sz)
        {
            if (sz == null) return true;
            foreach (char c in sz)
            {
                // Space (0x20) through tilde (0x7E) pass; a newline (0x0A) fails. Null or empty
                // input returns true.
                if (Convert.ToInt32(c) < 0x0020 || Convert.ToInt32(c) > 0x007e) return false;
            }
            return true;
        }
        public static bool IsAlphaTagChar(string sz)
        {
            if (sz == null) return true;
            foreach (char c in sz)
            {
                if (SntlLib.ValidCharacters.IndexOf(c) < 0) return false;
            }
            return true;
        }
        public static bool IsExist(string a, List<string> List, string except)
        {
            if (!string.IsNullOrEmpty(except))
            {
                // A value equal to except is never reported as existing, even if the list contains
                // it.
                if (a == except) return false;
            }
            // Matching is exact and case-sensitive; a null List throws.
            if (List.IndexOf(a) >= 0)
            {
                return true;   // exists
            }

            return false;
        }
        public static bool TryConvertStringToDateTime(string sz, out System.DateTime result)
        {
            // A fixed culture keeps month-before-day order independent of machine settings; on
            // failure result is DateTime.MinValue.
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US", false);

            if(DateTime.TryParse(sz,provider,System.Globalization.DateTimeStyles.None,out result)) return true;

            return false;
        }
        /// <summary>
        /// process windows incoming message
        /// </summary>
        public static void DoEvents()
        {
            // Handlers run by DoEvents may change the cursor, so it is saved and restored.
            Cursor cr=Cursor.Current;
            Application.DoEvents();
            Cursor.Current=cr;
        }
    }
}
