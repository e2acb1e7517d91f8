using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using AutoUpdateClient.Simple;
using Xunit;

namespace SeldaNor.Tests
{
    // The update check against stubs/update-server, which .ci/run serves on 127.0.0.1:8765 (App.config: AUServerURI).
    public class UpdateTests
    {
        [Fact]
        public void CheckServer_is_true_only_when_the_running_version_is_the_served_one()
        {
            var engine = new AutoUpdateEngine();
            Assert.False(engine.CheckServer());   // entry assembly: testhost 15.0.0.0, server: 1.0.0.0
            Assert.Equal(new Version(1, 0, 0, 0), new AUResponse("# Stand-in\nVersion=1.0.0.0\n").version);   // LF line endings too

            var testhost = Assembly.GetEntryAssembly();
            // The program's assemblies carry 1.0.0.0 (no version set), as Version.txt says.
            Assembly.SetEntryAssembly(typeof(AutoUpdateEngine).Assembly);
            try { Assert.True(engine.CheckServer()); }
            finally { Assembly.SetEntryAssembly(testhost); }
        }

        [Fact]
        public void CheckServer_raises_FileNotFound_when_the_server_lacks_the_version_file()
        {
            var settings = (ApplicationSettingsBase)typeof(AutoUpdateEngine).Assembly
                .GetType("AutoUpdateClient.Simple.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["VersionFile"] = "Chybi.txt";
            try
            {
                var e = Assert.Throws<AggregateException>(() => new AutoUpdateEngine().CheckServer());
                Assert.IsType<FileNotFoundException>(e.InnerException);
            }
            finally { settings["VersionFile"] = "Version.txt"; }
        }

        [Fact]
        public void DownloadFile_saves_the_setup_into_Downloads_and_starts_it()
        {
            // Downloads lies beside Documents; on Linux Documents exists only when made.
            string home = Directory.CreateTempSubdirectory().FullName, oldHome = Environment.GetEnvironmentVariable("HOME");
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Directory.CreateDirectory(Path.Combine(home, "Downloads"));
            Environment.SetEnvironmentVariable("HOME", home);
            try
            {
                // The placeholder setup is text, so starting it fails after the download.
                Assert.Throws<Win32Exception>(() => new AutoUpdateEngine().DownloadFile());
                Assert.StartsWith("Placeholder of the setup program", File.ReadAllText(Path.Combine(home, "Downloads", "KovoRTsetup.exe")));
            }
            finally { Environment.SetEnvironmentVariable("HOME", oldHome); Directory.Delete(home, true); }
        }
    }
}
