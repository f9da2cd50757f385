// Stand-in for the sign-in and version web service at ServiceAddress (ConfigValue.ApiAddress).
// The real service cannot be had, so this small program answers the calls LoginLogic makes,
// each as {"Data": ...}, on 127.0.0.1 only. A scan, which the phone would send, is the request
// CodeHelper/Scan?token=...&account=...
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace LoginService
{
    public class LoginStandIn
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly ConcurrentDictionary<string, object> tokens = new ConcurrentDictionary<string, object>();
        private readonly string address;
        private readonly Version newestVersion;
        private int lastKid;

        public LoginStandIn(int port, string newestVersion)
        {
            address = "http://127.0.0.1:" + port + "/";
            this.newestVersion = new Version(newestVersion);
            listener.Prefixes.Add(address);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        private void OnContext(IAsyncResult result)
        {
            try
            {
                HttpListenerContext context = listener.EndGetContext(result);
                listener.BeginGetContext(OnContext, null);
                Handle(context);
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            string token = query["token"] ?? "";
            object data = null;
            switch (context.Request.Url.AbsolutePath)
            {
                case "/CodeHelper/GetLoginQRCode":
                    tokens[token] = null;
                    data = address + "CodeHelper/QRCode?token=" + token;
                    Console.WriteLine("QR code for {0}; scan it with: {1}CodeHelper/Scan?token={0}&account=ACCOUNT", token, address);
                    break;
                case "/CodeHelper/QRCode":
                    Reply(context, "image/png", QrImage());
                    return;
                case "/CodeHelper/Scan":
                    if (tokens.ContainsKey(token))
                    {
                        data = new { KID = Interlocked.Increment(ref lastKid), LoginAccount = query["account"] ?? "" };
                        tokens[token] = data;
                        Console.WriteLine("{0} scanned by {1}", token, query["account"]);
                    }
                    break;
                case "/CodeHelper/CheckIsFollow":
                    tokens.TryGetValue(token, out data);
                    break;
                case "/CodeHelper/CheckVersion":
                    data = new { HasNewVersion = newestVersion > new Version(query["appVersion"]), NewVersion = newestVersion.ToString() };
                    break;
                default:
                    context.Response.StatusCode = 404;
                    break;
            }
            Reply(context, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Data = data })));
        }

        /// <summary>
        /// A blank placeholder where the real service draws the QR code.
        /// </summary>
        private static byte[] QrImage()
        {
            using (Bitmap bitmap = new Bitmap(200, 200))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawRectangle(Pens.Black, 10, 10, 179, 179);
                }
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static void Reply(HttpListenerContext context, string contentType, byte[] body)
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public class Program
    {
        /// <summary>
        /// LoginService.exe [port, default 8700] [newest version, default 1.0.0.1]
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8700;
            string version = args.Length > 1 ? args[1] : "1.0.0.1";
            new LoginStandIn(port, version).Start();
            Console.WriteLine("Login service stand-in on http://127.0.0.1:{0}/, newest version {1}", port, version);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
