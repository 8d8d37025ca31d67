using System;
using System.Globalization;

namespace Helper
{
    public static class Common
    {
        /// <summary>
        /// The user's UI language as its two-letter code, sent to the backoffice as lang=.
        /// </summary>
        public static string MyCultureInfo()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        /// <summary>
        /// The backoffice service's address, read from BACKOFFICE_LINK each time; unset, this machine.
        /// </summary>
        public static string BackofficeLink
        {
            get { return Environment.GetEnvironmentVariable("BACKOFFICE_LINK") ?? "http://127.0.0.1:8731/"; }
        }
    }
}
