/*
 * Turns a text body of key=value lines into a Version and a DateTime; the parameterless
 * constructor leaves them at Version 0.0 and DateTime.MinValue. Only the case-sensitive keys
 * Version and Date are read.
 */
using System;
using System.Linq;

namespace AutoUpdateClient.Simple
{
    public class AUResponse
    {
        public Version version { get; set; }
        public DateTime time { get; set; }

        public AUResponse()
        {
            version = new Version();
            time = new DateTime();
        }

        public AUResponse(string data)
        {
            data = data.Trim();
            string[] lines = data.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            lines.ToList().ForEach(item => {
                // The key is the text before the first '=', so 'Version=1.2=x' gives key Version
                // and value '1.2=x', which fails to parse.
                int i = item.IndexOf('=');
                if (i < 0)
                {
                    return;
                }
                string k = item.Substring(0, i).Trim();
                switch (k) {
                    // Version
                    case "Version":
                        Version v;
                        // A failed parse keeps the earlier value, and with repeated keys the last
                        // valid line wins.
                        if(Version.TryParse(item.Substring(i + 1), out v))
                        {
                            version = v;
                        }
                        break;
                    // Datetime
                    case "Date":
                        DateTime t;
                        if(DateTime.TryParse(item.Substring(i + 1), out t))
                        {
                            this.time = t;
                        }
                        break;
                }
            });
        }

    }
}
