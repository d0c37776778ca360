using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SPLiberationLib;

namespace TELDANEX.AlnoRix.Capture.Tests.SPLiberationLib
{
    /// <summary>
    /// Answers the web-service calls of the tests on a free local port with the SOAP bodies the
    /// test sets, keeps every request body, and stores PUT files. It also readies the library's
    /// global state once, with its settings folder in a temporary folder.
    /// </summary>
    public sealed class SiteServer : IDisposable
    {
        public static readonly string AppData = Path.Combine(Path.GetTempPath(), "splib-" + Guid.NewGuid().ToString("N"));
        private static bool initialized;

        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Requests = new Dictionary<string, string>();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public int PutStatus = 201;

        public string Url { get; }

        public SiteServer()
        {
            if (!initialized)
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
                Global.Init(ProfileController.AppType.PSC);
                AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(AppData, true);
                initialized = true;
            }
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/sites/a/";
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The answer of one method: its result element holding the given XML, then the out parameters' elements.
        /// </summary>
        public void Answer(string method, string resultXml, string outXml = "")
        {
            Answers[method] = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + "Response xmlns=\"http://schemas.microsoft.com/sharepoint/soap/\"><" + method + "Result>" + resultXml
                + "</" + method + "Result>" + outXml + "</" + method + "Response></soap:Body></soap:Envelope>";
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] body;
                using (MemoryStream ms = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                byte[] answer = new byte[0];
                if (ctx.Request.HttpMethod == "PUT")
                {
                    Files[Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath)] = body;
                    ctx.Response.StatusCode = PutStatus;
                }
                else
                {
                    string action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
                    string method = action.Substring(action.LastIndexOf('/') + 1);
                    Requests[method] = Encoding.UTF8.GetString(body);
                    string text;
                    ctx.Response.StatusCode = Answers.TryGetValue(method, out text) ? 200 : 500;
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    answer = Encoding.UTF8.GetBytes(text ?? "");
                }
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
