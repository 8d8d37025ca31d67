/*
 * Fetches a label's remote configuration from a backoffice endpoint and turns it into a
 * LabelConfig. Backoffice builds a form-encoded POST body once in its constructor. RemoteConfig
 * sends it through Request, which tries at most twice. RemoteConfig then splits the reply on
 * "__del__" and maps each position to a LabelConfig field. LabelConfig's helpers turn text values
 * into booleans, a splash date and an expiry count. An empty or failed reply gives a config with
 * no renewal and 1000 days until expiry.
 */
using Helper;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Drawing;

namespace bo
{
    public class Backoffice
    {
        /// <summary>
        /// With label id 7, culture "en" and key "abc", the body is
        /// "all=1&amp;newdesign=1&amp;labelid=7&amp;lang=en&amp;key=abc". The key is formatted
        /// through its ToString, so a null key gives "key=".
        /// </summary>
        public Backoffice(object key) 
        {
            string lang = Helper.Common.MyCultureInfo();
            this.RemotePage = String.Format(Helper.Common.BackofficeLink);
            this.PostData = String.Format("all=1&newdesign=1&labelid={0}", Setup.LabelSetup.LabelId);
            // The lang pair is left out entirely when the culture helper returns null.
            if (lang != null)
            {
                this.PostData += String.Format("&lang={0}", lang);
            }
            this.PostData += String.Format("&key={0}", key);
        }

        private string RemotePage { get; set; }
        private string PostData { get; set; }

        public LabelConfig RemoteConfig()
        {
            // A failed request becomes the empty default string, so the code below never splits
            // null.
            string configs = Request(false) ?? DefaultConfigString();
            // Splitting an empty string yields one empty element, so even a failed call sets
            // Buylink to "".
            string[] configsSplit = configs.Split(new string[] { "__del__" }, StringSplitOptions.None);
            LabelConfig labelConfig = new LabelConfig();
            if (String.IsNullOrEmpty(configs))
            {
                labelConfig.NeedsRenewal = false;
            }

            // Fields are matched by position in the reply, not by name. Positions not handled
            // below, such as 6 to 11 and 14, are read and ignored.
            for (int csIdx = 0; csIdx < configsSplit.Length; csIdx++)
            {
                string config = configsSplit[csIdx];
                if (csIdx == 0)
                {
                    labelConfig.Buylink = config;
                }
                else if (csIdx == 1)
                {
                    labelConfig.Aboutus = config;
                }
                else if (csIdx == 2)
                {
                    labelConfig.Support = config;
                }
                else if (csIdx == 3)
                {
                    labelConfig.Linkafterinstall = config;
                } 
                else if (csIdx == 4)
                {
                    labelConfig.Linkafteruninstall = config;
                }
                else if (csIdx == 5)
                {
                    labelConfig.Buyrenew = config;
                }
                else if (csIdx == 16)
                {
                    labelConfig.Bannerhometrial = config;
                }
                else if (csIdx == 17)
                {
                    labelConfig.Bannerhomelinktrial = config;
                }
                else if (csIdx == 18)
                {
                    labelConfig.Bannerhomepremium = config;
                }
                else if (csIdx == 19)
                {
                    labelConfig.Bannerhomelinkpremium = config;
                }
                else if (csIdx == 20)
                {
                    labelConfig.Bannerfix = config;
                }
                else if (csIdx == 21)
                {
                    labelConfig.Bannerlinkfix = config;
                }
                else if (csIdx == 12)
                {
                    // An unparseable date here stores the 1900 sentinel, which later forces
                    // ShowSplash to false.
                    labelConfig.SplashTimeStr(config);
                }
                else if (csIdx == 13)
                {
                    labelConfig.ShowSplashStr(config);
                }
                else if (csIdx == 15)
                {
                    labelConfig.ForceUpdate = labelConfig.ToBool(config);
                }    
                else if (csIdx == 22)
                {
                    labelConfig.PhoneNum = config;
                }    
                else if (csIdx == 23)
                {
                    // "NOEXPIRE" or an empty value also clears NeedsRenewal inside IntOrInfinite.
                    labelConfig.WillExpireInDays = labelConfig.IntOrInfinite(config);
                }    
            }

            // Applied after the loop so these defaults win over anything the single empty element
            // set.
            if (String.IsNullOrEmpty(configs))
            {
                labelConfig.NeedsRenewal = false;
                labelConfig.WillExpireInDays = 1000;
            }

            // It is null if there was no answer from the service.
            if (String.IsNullOrEmpty(labelConfig.PhoneNum))
            {
                labelConfig.PhoneNum = "";
            }

            return labelConfig;
        }

        private String DefaultConfigString()
        {
            return "";
        }

        /// <summary>
        /// Posts the body and returns the whole reply as text. On any exception it calls itself
        /// once with secondTime true, so there are at most two attempts and then null.
        /// </summary>
        private string Request(bool secondTime)
        {
            WebRequest webrequest = WebRequest.Create(RemotePage);
            byte[] PostDataBinary = System.Text.Encoding.UTF8.GetBytes(this.PostData);

            webrequest.Method = "POST";
            // The timeout is in milliseconds, so each attempt may wait about 10 seconds.
            webrequest.Timeout = 10000;
            webrequest.ContentType = "application/x-www-form-urlencoded";
            webrequest.ContentLength = PostDataBinary.Length;

            Stream stream;

            try
            {
                using (stream = webrequest.GetRequestStream())
                {
                    stream.Write(PostDataBinary, 0, PostDataBinary.Length);
                }

                using (var response = webrequest.GetResponse())
                using (stream = response.GetResponseStream())
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // The first failure retries. The second failure returns null, which the caller
                // treats as an empty config.
                if (!secondTime)
                {
                    return Request(true);
                }
                else
                {
                    return null;
                }
            }
        }

    }

    /// <summary>
    /// Holds the parsed backoffice values. NeedsRenewal starts true and is only cleared by an empty
    /// reply or a no-expiry value.
    /// </summary>
    public class LabelConfig
    {
        public string Locale;
        public string Buylink;
        public string Aboutus;
        public string Support;
        public string Linkafterinstall;
        public string Linkafteruninstall;
        public string Buyrenew;

        public string Bannerhometrial;
        public string Bannerhomelinktrial;
        public string Bannerhomepremium;
        public string Bannerhomelinkpremium;
        public string Bannerfix;
        public string Bannerlinkfix;

        public DateTime Splashpopuptime;
        private bool _showSplash;
        public Image HomeImage;
        public Image AfterImage;
        public bool NeedsRenewal = true;
        public bool ForceUpdate;

        public string PhoneNum;
        public int WillExpireInDays;

        /// <summary>
        /// A splash shows only when both a valid date was parsed and the flag was set. The 1900
        /// sentinel, and an unset date with year 1, both give false.
        /// </summary>
        public bool ShowSplash
        {
            get
            {
                if (Splashpopuptime.Year <= 1900)
                {
                    return false;
                }
                return _showSplash;
            }
        }

        public void ShowSplashStr(string show)
        {
            // "yes" is matched case-insensitively, so "YES" counts, while "1" must match exactly.
            // Anything else, including null, clears the flag.
            if (show != null && (show.ToLower() == "yes" || show == "1"))
            {
                _showSplash = true;
            }
            else
            {
                _showSplash = false;
            }
        }

        public bool ToBool(string b)
        {
            if (b != null && (b.ToLower() == "yes" || b == "1"))
            {
                return true;
            }
            return false;
        }

        public void SplashTimeStr(string timeStr)
        {
            try
            {
                this.Splashpopuptime = DateTime.Parse(timeStr);
            }
            catch
            {
                // Year 1900 is the marker that ShowSplash checks to treat the date as missing.
                this.Splashpopuptime = new DateTime(1900, 1, 1, 0, 0, 0);
            }
        }

        internal int IntOrInfinite(string s)
        {
            // Example: "30" returns 30, and "NOEXPIRE" returns 1000 and clears NeedsRenewal.
            if (String.IsNullOrEmpty(s) || s == "NOEXPIRE")
            {
                NeedsRenewal = false;
                return 1000;
            }

            int r = 0;
            if (Int32.TryParse(s, out r))
            {
                return r;
            }

            // Non-numeric text such as "abc" also returns 1000, but unlike the branch above it
            // leaves NeedsRenewal unchanged.
            return 1000;
        }
    }
}
