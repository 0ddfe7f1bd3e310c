// Stands in for the vendor's activation service (IActivations) and trial service (ITrialService),
// SOAP 1.1 over HTTP as the wizard's BasicHttpBinding clients speak it. No key is issued and no trial
// is granted: ActivateProduct answers false with the refusal as its error message, and every other
// operation of either service is answered with a SOAP fault that refuses it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace ActivationServer.StandIn
{
    public sealed class RefusingActivationServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> operations = new List<string>();

        public RefusingActivationServer(string prefix)
        {
            this.listener.Prefixes.Add(prefix);
            this.listener.Start();
            new Thread(this.Serve) { IsBackground = true }.Start();
        }

        /// <summary>The operations asked for so far, as "IActivations/ActivateProduct".</summary>
        public string[] Operations
        {
            get { lock (this.operations) { return this.operations.ToArray(); } }
        }

        public static string Refusal(string operation)
        {
            return "The server refuses " + operation + ": no licence server is available here.";
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    reader.ReadToEnd();
                }

                // SOAPAction: "http://tempuri.org/IActivations/ActivateProduct"
                string[] action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"').Split('/');
                string operation = action.Length >= 2 ? action[action.Length - 2] + "/" + action[action.Length - 1] : string.Empty;
                lock (this.operations)
                {
                    this.operations.Add(operation);
                }

                string body;
                if (operation == "IActivations/ActivateProduct")
                {
                    context.Response.StatusCode = 200;
                    body = "<ActivateProductResponse xmlns=\"http://tempuri.org/\"><ActivateProductResult>false</ActivateProductResult>" +
                        "<errorMessage>" + SecurityElement.Escape(Refusal(operation)) + "</errorMessage><activationID /></ActivateProductResponse>";
                }
                else
                {
                    context.Response.StatusCode = 500;
                    body = "<s:Fault><faultcode>s:Server</faultcode><faultstring xml:lang=\"en-US\">" +
                        SecurityElement.Escape(Refusal(operation)) + "</faultstring></s:Fault>";
                }

                byte[] bytes = Encoding.UTF8.GetBytes(
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + body + "</s:Body></s:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:47311/";
            using (new RefusingActivationServer(prefix))
            {
                Console.WriteLine("Activation and trial server stand-in refusing every request at " + prefix + " (Enter stops it)");
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
