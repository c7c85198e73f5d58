/*
 * Checks that ServerHandler returns a result with Status false and a non-blank Message when a call
 * fails, rather than throwing. Before building the handler, each test sets API_SERVER_URL to a
 * loopback port. In the first test nothing listens on that port. In the second an HttpListener
 * answers one request with HTML.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Pages.Policy;
using Xunit;

namespace Project.Tests
{
    public class ServerHandlerTests
    {
        /// <summary>
        /// Binding port 0 makes the system choose an unused port. The listener is stopped at once,
        /// so the test can leave the port empty or open its own listener on it.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public async Task NoServerListening_GivesStatusFalseWithMessage()
        {
            // The variable is set before the handler is constructed, and each test sets it again
            // with its own port.
            Environment.SetEnvironmentVariable("API_SERVER_URL", $"http://127.0.0.1:{FreePort()}");
            using var server = new ServerHandler();
            var result = await server.GetAsync<ResultPolicy>("/api/Policy/Terms");
            Assert.False(result.Status);
            Assert.False(string.IsNullOrWhiteSpace(result.Message));
        }

        [Fact]
        public async Task ReplyThatIsNotJson_GivesStatusFalseWithMessage()
        {
            int port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Serves exactly one request in the background. Awaiting it after the call shows the
            // handler really reached the listener, and the HTML body gives a reply that isn't
            // JSON.
            var serve = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                var body = Encoding.UTF8.GetBytes("<html>점검 중</html>");
                context.Response.ContentType = "text/html";
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
            });
            Environment.SetEnvironmentVariable("API_SERVER_URL", $"http://127.0.0.1:{port}");
            using var server = new ServerHandler();
            var result = await server.PostAsync<ResultPolicy>("/api/Policy/Privacy", new { Key = "k" });
            await serve;
            Assert.False(result.Status);
            Assert.False(string.IsNullOrWhiteSpace(result.Message));
        }
    }
}
