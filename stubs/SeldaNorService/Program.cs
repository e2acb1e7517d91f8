// Stand-in host for the calculation server: see SeldaNorService.cs.
// Listens on 127.0.0.1 (Urls in appsettings.json, or --urls) at /SeldaNorService.svc.
// --config FILE: takes the SeldaNorEntities connection string from that config file instead of
// SeldaNorService.dll.config, e.g. the program's SeldaNor.dll.config or the tests'
// testhost.dll.config, so that it works on their database: a relative data source and
// |DataDirectory| then name a file in the folder of that config file.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

namespace SeldaNorService
{
    public class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions() { Args = args, ContentRootPath = AppContext.BaseDirectory });
            string config = builder.Configuration["config"];
            if (config != null)
            {
                config = Path.GetFullPath(config);
                AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
                AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetDirectoryName(config) + Path.DirectorySeparatorChar);
                Directory.SetCurrentDirectory(Path.GetDirectoryName(config));
            }
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<ISeldaNorService, SeldaNorService>();
            WebApplication app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<ISeldaNorService>("/SeldaNorService.svc", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            app.Run();
        }
    }
}
