// Stands in for the licence web service (SOAP 1.1, DeactivateLicense). There is no licence server
// here: every request is answered with a SOAP fault that refuses it, naming the operation asked for.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace LicenseWebService.StandIn
{
    public sealed class RefusingSoapService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        public RefusingSoapService(string prefix)
        {
            this.listener.Prefixes.Add(prefix);
            this.listener.Start();
            this.thread = new Thread(this.Serve) { IsBackground = true };
            this.thread.Start();
        }

        public int RequestCount { get; private set; }

        public static string Refusal(string operation)
        {
            return "The licence service refuses " + operation + ": no licence server is available.";
        }

        private void Serve()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    reader.ReadToEnd();
                }

                this.RequestCount++;
                string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
                string operation = action.Substring(action.LastIndexOf('/') + 1);
                byte[] body = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                    "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                    "<faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(Refusal(operation)) + "</faultstring>" +
                    "</soap:Fault></soap:Body></soap:Envelope>");
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:47313/";
            using (new RefusingSoapService(prefix))
            {
                Console.WriteLine("Licence service stand-in refusing every request at " + prefix + " (Enter stops it)");
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
