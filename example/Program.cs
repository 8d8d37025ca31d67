// The libraries' example: dotnet run --project example -- KEY WIDTH HEIGHT
using System;
using System.Drawing;
using bo;
using Setup;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Expects KEY WIDTH HEIGHT. Fewer than three arguments throws IndexOutOfRangeException,
        /// and a non-numeric size throws FormatException from Int32.Parse. All regions print before
        /// the backoffice call, so they still appear if that call fails.
        /// </summary>
        public static void Main(string[] args)
        {
            // With a null second argument, regions scale from the default base rather than from a
            // size an earlier instance set, as LabelSetupTests shows. For example, 1000x567 prints
            // Close at (938,0)-(994,20).
            var setup = new LabelSetup(new Size(Int32.Parse(args[1]), Int32.Parse(args[2])), null);
            Console.WriteLine($"{LabelSetup.LabelName}, label {LabelSetup.LabelId}: regions of a {args[1]}x{args[2]} window");
            Region("Minimize", setup.MinimizeButtonPosTl, setup.MinimizeButtonPosBr);
            Region("Close", setup.CloseButtonPosTl, setup.CloseButtonPosBr);
            Region("Home", setup.MainTabHomeTl, setup.MainTabHomeBr);
            Region("Scan", setup.MainTabScanTl, setup.MainTabScanBr);
            Region("Defrag", setup.MainTabDefragTl, setup.MainTabDefragBr);
            Region("Backup", setup.MainTabBackupTl, setup.MainTabBackupBr);
            Region("Settings", setup.MainTabSettingsTl, setup.MainTabSettingsBr);
            Region("Register", setup.MainTabRegisterTl, setup.MainTabRegisterBr);

            // args[0] becomes the key. BackofficeTests shows that an unreachable service still
            // returns a config with empty links, WillExpireInDays 1000 and NeedsRenewal false,
            // rather than throwing.
            LabelConfig config = new Backoffice(args[0]).RemoteConfig();
            Console.WriteLine($"Buylink: {config.Buylink}");
            Console.WriteLine($"Aboutus: {config.Aboutus}");
            Console.WriteLine($"Support: {config.Support}");
            Console.WriteLine($"Linkafterinstall: {config.Linkafterinstall}");
            Console.WriteLine($"Linkafteruninstall: {config.Linkafteruninstall}");
            Console.WriteLine($"Buyrenew: {config.Buyrenew}");
            Console.WriteLine($"Banner home trial: {config.Bannerhometrial} {config.Bannerhomelinktrial}");
            Console.WriteLine($"Banner home premium: {config.Bannerhomepremium} {config.Bannerhomelinkpremium}");
            Console.WriteLine($"Banner fix: {config.Bannerfix} {config.Bannerlinkfix}");
            Console.WriteLine($"ShowSplash: {config.ShowSplash} at {config.Splashpopuptime}");
            Console.WriteLine($"ForceUpdate: {config.ForceUpdate}");
            Console.WriteLine($"PhoneNum: {config.PhoneNum}");
            Console.WriteLine($"WillExpireInDays: {config.WillExpireInDays}, NeedsRenewal: {config.NeedsRenewal}");
        }

        /// <summary>
        /// The -9 pads the name on the right to nine characters, so "Close" and "Settings" line up
        /// their coordinates.
        /// </summary>
        private static void Region(string name, Point tl, Point br)
        {
            Console.WriteLine($"  {name,-9} ({tl.X},{tl.Y})-({br.X},{br.Y})");
        }
    }
}
