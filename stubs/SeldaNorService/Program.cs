// Stand-in host for the calculation server: see SeldaNorService.cs.
// Listens on 127.0.0.1 (address from --urls or appsettings.json) at /SeldaNorService.svc.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

namespace SeldaNorService
{
    public class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<ISeldaNorService, SeldaNorService>();
            WebApplication app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<ISeldaNorService>("/SeldaNorService.svc", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            app.Run();
        }
    }
}
