// Stand-in for the label backoffice service, not the real one: it answers RemoteConfig's POST
// from labels.txt, and from keys.txt where the data folder has one.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace BackofficeStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string link = Environment.GetEnvironmentVariable("BACKOFFICE_LINK") ?? "http://127.0.0.1:8731/";
            string dataFolder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data");
            Start(link, dataFolder);
            Console.WriteLine("Backoffice stand-in listening on " + link);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string link, string dataFolder)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(link);
            listener.Start();
            new Thread(() => Serve(listener, dataFolder)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListener listener, string dataFolder)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    body = reader.ReadToEnd();
                }
                var form = HttpUtility.ParseQueryString(body);
                byte[] answer = Encoding.UTF8.GetBytes(Answer(dataFolder, form["labelid"], form["lang"], form["key"]));
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The label's 24 fields joined by "__del__", with {lang} and {key} filled in; empty for an
        /// unknown label.
        /// </summary>
        private static string Answer(string dataFolder, string labelId, string lang, string key)
        {
            string[] line = File.ReadLines(Path.Combine(dataFolder, "labels.txt"))
                .Select(l => l.Split("__del__"))
                .FirstOrDefault(f => f[0] == labelId);
            if (line == null)
            {
                return "";
            }
            string[] fields = line.Skip(1).Select(f => f.Replace("{lang}", lang).Replace("{key}", key)).ToArray();
            string keysFile = Path.Combine(dataFolder, "keys.txt");
            if (File.Exists(keysFile))
            {
                fields[23] = DaysToExpiry(keysFile, key);
            }
            return String.Join("__del__", fields);
        }

        /// <summary>
        /// keys.txt holds one key a line, then its date (yyyy-MM-dd) or NOEXPIRE. An unlisted key gets 0.
        /// </summary>
        private static string DaysToExpiry(string keysFile, string key)
        {
            foreach (string line in File.ReadLines(keysFile))
            {
                string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && parts[0] == key)
                {
                    return parts[1] == "NOEXPIRE" ? parts[1] : (DateTime.Parse(parts[1]) - DateTime.Today).Days.ToString();
                }
            }
            return "0";
        }
    }
}
