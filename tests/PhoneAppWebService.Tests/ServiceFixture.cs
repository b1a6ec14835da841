using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace PhoneAppWebService.Tests {
    // Starts stubs/MeasuringService on a free loopback port with a fresh data file, and points
    // MEASURING_SERVICE_URL at it
    public class ServiceFixture : IAsyncLifetime {
        private WebApplication app;
        private string dataPath;

        public async Task InitializeAsync() {
            dataPath = Path.Combine(Path.GetTempPath(), "measuring-" + Guid.NewGuid().ToString("N") + ".json");
            // Port 0 picks a free port, and app.Urls holds the bound address once StartAsync has
            // run.
            app = MeasuringService.Program.CreateApp(new[] { "--urls", "http://127.0.0.1:0", "--data", dataPath, "--Logging:LogLevel:Default", "Warning" });
            await app.StartAsync();
            Environment.SetEnvironmentVariable("MEASURING_SERVICE_URL", app.Urls.First());
        }
        public async Task DisposeAsync() {
            await app.StopAsync();
            await app.DisposeAsync();
            // The data file is deleted only after the app is stopped and disposed.
            File.Delete(dataPath);
        }
    }
}
