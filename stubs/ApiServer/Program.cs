// Stands in for the app's backend server: starts it as a program
// (dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080; API_STATE_FILE names a file
// its state is kept in between runs) or in-process from tests (await ApiServerHost.StartAsync(options)
// on a free loopback port).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace StandIn.ApiServer
{
    /// <summary>What a test (or the program) may set; null leaves the seed's value.</summary>
    public sealed class ServerOptions
    {
        public string Urls;                          // null: --urls / ASPNETCORE_URLS, else DefaultUrls
        public string DefaultUrls = "http://127.0.0.1:0";
        public string SeedPath;                      // null: seed.json beside the assembly (else the embedded copy)
        public string StatePath;                     // a file the state is loaded from if there and saved to after a change; null: memory only
        public int? RandomSeed;                      // else APISERVER_RANDOM_SEED, else Settings.RandomSeed of the seed
        public double? DrawWinRate;                  // 1 = every draw wins, 0 = every draw loses
        public int[] RouletteWeights;                // weights of prizes 0..3, e.g. { 0, 0, 0, 1 } always gives 3
        public Func<DateTime> Clock;                 // local wall-clock "now"
        public Action<ServerState> Configure;        // last word on the seeded state
        public string[] Args;
    }

    public sealed class ApiServerHost : IAsyncDisposable
    {
        readonly WebApplication app;
        public string BaseUrl { get; }
        public ServerState State { get; }

        ApiServerHost(WebApplication app, ServerState state, string baseUrl)
        {
            this.app = app;
            State = state;
            BaseUrl = baseUrl;
        }

        public static async Task<ApiServerHost> StartAsync(ServerOptions options = null)
        {
            options ??= new ServerOptions();
            var state = File.Exists(options.StatePath) ? ServerState.Restore(options.StatePath, options.Clock) : ServerState.Load(options.SeedPath, options.Clock);
            state.StatePath = options.StatePath;
            if (options.RandomSeed != null) state.Random = new Random((state.Settings.RandomSeed = options.RandomSeed.Value));
            if (options.DrawWinRate != null) state.Settings.DrawWinRate = options.DrawWinRate.Value;
            if (options.RouletteWeights != null) state.Settings.RouletteWeights = options.RouletteWeights;
            options.Configure?.Invoke(state);

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = options.Args ?? new string[0], ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(options.Urls ?? builder.Configuration["urls"] ?? options.DefaultUrls);
            var app = builder.Build();
            app.Map("/api/{controller}/{action}", (RequestDelegate)(ctx => Endpoints.Handle(ctx, state)));
            app.MapGet("/uploads/{name}", (string name) => Endpoints.Upload(name, state));
            await app.StartAsync();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new ApiServerHost(app, state, address.TrimEnd('/'));
        }

        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public async ValueTask DisposeAsync()
        {
            await app.StopAsync();
            await app.DisposeAsync();
        }
    }

    static class Program
    {
        static async Task Main(string[] args)
        {
            await using var host = await ApiServerHost.StartAsync(new ServerOptions { Args = args, DefaultUrls = "http://127.0.0.1:5080", StatePath = Environment.GetEnvironmentVariable("API_STATE_FILE") });
            Console.WriteLine($"ApiServer listening on {host.BaseUrl} (Ctrl+C to stop)");
            await host.WaitForShutdownAsync();
        }
    }
}
