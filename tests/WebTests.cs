/*
 * Runs a small HttpListener server on a free loopback port, in a background task, for a fixed
 * number of requests. The tests check that page fetching returns the body and fails on a port with
 * no listener, and that EnhancedWebClient keeps a cookie and sends it back.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LorriMex;
using Xunit;

namespace Tests
{
    public class WebTests
    {
        private static int FreePort()
        {
            // Port 0 asks the system for a free port, which is read and then released for the
            // caller.
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            return Port;
        }

        /// <summary>
        /// Serves the given number of requests on 127.0.0.1, each answered with Respond's text
        /// </summary>
        private static string Serve(int Requests, Func<HttpListenerContext, string> Respond)
        {
            string Url = "http://127.0.0.1:" + FreePort() + "/";
            HttpListener Listener = new HttpListener();
            Listener.Prefixes.Add(Url);
            Listener.Start();
            Task.Run(() =>
            {
                for (int i = 0; i < Requests; i++)
                {
                    // GetContext blocks until a request arrives, so the task serves exactly
                    // Requests calls and then closes the listener.
                    HttpListenerContext Context = Listener.GetContext();
                    byte[] Body = Encoding.UTF8.GetBytes(Respond(Context));
                    Context.Response.ContentLength64 = Body.Length;
                    Context.Response.OutputStream.Write(Body, 0, Body.Length);
                    Context.Response.Close();
                }
                Listener.Close();
            });
            return Url;
        }

        [Fact]
        public void FetchWebPageTextGivesTheBody()
        {
            Assert.Equal("Hello shop", Util.FetchWebPageText(Serve(1, Context => "Hello shop")));
            // A newly found free port has nothing listening, so a WebException is expected.
            Assert.Throws<WebException>(() => Util.FetchWebPageText("http://127.0.0.1:" + FreePort() + "/"));
        }

        [Fact]
        public void EnhancedWebClientSendsCookiesBack()
        {
            string Sent = null;
            string Url = Serve(2, Context =>
            {
                Sent = Context.Request.Headers["Cookie"];
                Context.Response.Headers.Add("Set-Cookie", "Basket=42; Path=/");
                return "ok";
            });

            using (EnhancedWebClient Client = new EnhancedWebClient())
            {
                Client.DownloadString(Url);
                // The first request carries no cookie. The client must store the Set-Cookie answer
                // so that the second request sends Basket=42, which is checked after both requests
                // are done.
                Assert.Null(Sent);
                Client.DownloadString(Url);
                Assert.Equal("42", Client.Cookies.GetCookies(new Uri(Url))["Basket"].Value);
            }

            Assert.Equal("Basket=42", Sent);
        }
    }
}
