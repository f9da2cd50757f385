/*
 * Tests the HTTP helpers and login flow against local servers. OneAnswer is a one-shot
 * HttpListener that replies with a fixed body and records the request method and body, which lets
 * tests check both what ApiHelper sends and how it treats replies. The login test runs
 * LoginStandIn instead and points the static ConfigValue.ApiAddress at it. It restores the old
 * value in finally because that setting is shared state seen by other code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using GalviLio.Service.Models.View;
using LoginService;
using Newtonsoft.Json.Linq;
using PRIVABEX.Tools.Logic;
using PRIVABEX.Tools.UserHelper;
using Xunit;

namespace PRIVABEX.Tests
{
    public class LogicTests
    {
        /// <summary>
        /// Answers one request with the given body and keeps what was sent.
        /// </summary>
        private class OneAnswer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Completes with the method and body of the single request, joined by one space, for
            /// example POST followed by the JSON.
            /// </summary>
            public readonly Task<string> Received;

            public OneAnswer(string prefix, string body)
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                // The listener is started before this task runs, so the prefix is bound by the
                // time the constructor returns. GetContext blocks until the one request arrives.
                Received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string received = context.Request.HttpMethod + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    // Setting the length before writing lets the client read exactly the body and
                    // finish the call.
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                    return received;
                });
            }

            public void Dispose()
            {
                // Closing frees the port, so a later OneAnswer on the same prefix can start.
                listener.Close();
            }
        }

        [Fact]
        public async Task PostJsonSendsTheRequestWrapper()
        {
            using (var server = new OneAnswer("http://127.0.0.1:18702/", "{\"Data\":1}"))
            {
                string html = ApiHelper.PostJson("http://127.0.0.1:18702/x", new Dictionary<string, object> { { "name", "wang" } });
                Assert.Equal("{\"Data\":1}", html);
                string received = await server.Received;
                Assert.StartsWith("POST ", received);
                // Skipping the five characters of "POST " leaves the JSON body, where PostJson has
                // placed the payload under Data beside AppType and AppVersion.
                JObject request = JObject.Parse(received.Substring(5));
                Assert.Equal("wang", (string)request["Data"]["name"]);
                Assert.Equal("5", (string)request["AppType"]);
                Assert.Equal(ConfigValue.AppVersion, (string)request["AppVersion"]);
            }
        }

        [Fact]
        public void UnreadableReplyGivesNull()
        {
            // A non-JSON body gives null from both the plain and the typed GetJson. Each using
            // block releases the port before the next listener takes it.
            using (new OneAnswer("http://127.0.0.1:18704/", "<html>502 Bad Gateway</html>"))
                Assert.Null(ApiHelper.GetJson("http://127.0.0.1:18704/x"));
            using (new OneAnswer("http://127.0.0.1:18704/", "<html>502 Bad Gateway</html>"))
                Assert.Null(ApiHelper.GetJson<VersionView>("http://127.0.0.1:18704/x"));
            // An empty JSON object parses but still gives null.
            using (new OneAnswer("http://127.0.0.1:18704/", "{}"))
                Assert.Null(ApiHelper.GetJson("http://127.0.0.1:18704/x"));
        }

        [Fact]
        public void LoginAgainstTheStandIn()
        {
            LoginStandIn standIn = new LoginStandIn(18703, "1.0.0.2");
            standIn.Start();
            string oldAddress = ConfigValue.ApiAddress;
            try
            {
                ConfigValue.ApiAddress = "http://127.0.0.1:18703/";
                string qrUrl = LoginLogic.GetLoginQrCodeUrl();
                // The QR address is built from ApiAddress plus the token held in UserData.
                Assert.Equal("http://127.0.0.1:18703/CodeHelper/QRCode?token=" + UserData.Token, qrUrl);
                Assert.False(LoginLogic.CheckIsFollow().IsSucceed);

                new WebClient().DownloadString(ConfigValue.ApiAddress + "CodeHelper/Scan?token=" + UserData.Token + "&account=zhang");
                var follow = LoginLogic.CheckIsFollow();
                Assert.True(follow.IsSucceed);
                Assert.Equal("zhang", follow.Message);

                Assert.True(LoginLogic.CheckVersion().HasNewVersion);
            }
            finally
            {
                // Restored even when an assertion fails, so other tests see the original address.
                ConfigValue.ApiAddress = oldAddress;
                standIn.Stop();
            }
        }
    }
}
