using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Reflection;
using System.Diagnostics;
using System.Net;
using System.Windows;
using System.Security.Cryptography;
using System.IO;


namespace AutoUpdateClient.Simple
{
    using Properties;

    public class AutoUpdateEngine
    {
        protected const string SETUP_FILENAME = "KovoRTsetup.exe";   // Setup file for download

        AUResponse resp;

        public AutoUpdateEngine()
        {
            resp = new AUResponse();
        }

        /// <summary>
        /// Run updater without callback. Use VoidCallback (default callback) instead
        /// </summary>
        public void Run()
        {
            Run(new AskUserForDownload(VoidCallback));
        }

        public delegate bool AskUserForDownload(Version ver, DateTime? time);

        /// <summary>
        /// Run updater if new online update is available
        /// </summary>
        /// <param name="callbackfn"></param>
        public void Run(AskUserForDownload callbackfn)
        {
            AURequest request = new AURequest();
            request.version = Assembly.GetEntryAssembly().GetName().Version;

            if (!Task.Run(() => CheckServerAsync(request)).Result)
            {
                if (callbackfn(resp.version, null))
                {
                    DownloadFile();
                    RunSetupFile();
                }
            }
        }

        /// <summary>
        /// Old Function for fast programming. New programs can use async function for httpclient
        /// </summary>
        /// <returns>return false if server status is different to client</returns>
        public bool CheckServer()
        {
            AURequest request = new AURequest();
            request.version = Assembly.GetEntryAssembly().GetName().Version;

            return Task.Run(() => CheckServerAsync(request)).Result;
        }

        /// <summary>
        /// Asynchronous function for server query
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<bool> CheckServerAsync(AURequest request)
        {
            AUResponse server = new AUResponse(await GetDataFromServer());
            resp = server;

            return request.version.Equals(server.version);
        }

        /// <summary>
        /// Get file with version info from server
        /// </summary>
        /// <returns>Content (string)</returns>
        public async Task<string> GetDataFromServer()
        {
            using (var client = new HttpClient())
            {
                // Uri source
                client.BaseAddress = new Uri(Settings.Default.AUServerURI
                    + Settings.Default.VersionFile
                    );

                client.DefaultRequestHeaders.Accept.Clear();

                var response = await client.GetAsync(new Uri(Settings.Default.AUServerURI
                    + Settings.Default.VersionFile
                    ));

                if (response.IsSuccessStatusCode)
                {
                    return (await response.Content.ReadAsStringAsync()).ToString();
                }
                else
                {
                    // File version.txt not exist on server
                    throw new FileNotFoundException();
                }
            }
        }

        /// <summary>
        /// Download instalation file from server and start it
        /// </summary>
        /// <returns>Always true</returns>
        public bool DownloadFile()
        {
            bool returnONK = true;
            WebClient webclient = new WebClient();
            Uri url = new Uri(Settings.Default.AUServerURI
                + SETUP_FILENAME
                );
            string setupFile = Path.Combine(Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), "Downloads", SETUP_FILENAME);

            webclient.DownloadFile(url, setupFile);

            Process.Start(setupFile);
            return returnONK;
        }

        /// <summary>
        /// Exit Application
        /// </summary>
        private void RunSetupFile()
        {
            // Exit the program
            Environment.Exit(0);            
        }



        private bool VoidCallback(Version ver, DateTime? time)
        {
            return true;
        }


        public class DownloadCompleteEventArgs
        {
            public string file { get; set; }
        }
    }
}
