/*
 * Sends one raw HTTP request through WebRequest and keeps the response body as text in Output. The
 * factory builds these requests from a URI, a body and a method for ICommunicationRequest callers.
 * Send reports success as a boolean instead of throwing.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Messaging.Http.Interfaces;
using System;
using System.IO;
using System.Net;
using System.Text;
using Telerik.TestStudio.Interfaces.Communication;

namespace ArtOfTest.WebAii.Messaging.Http
{
    public class WcfHttpRawRequest : ICommunicationRequest
    {
        private string _uri;
        private string _input;
        private string _method;

        public string Output { get; private set; }

        public WcfHttpRawRequest(string uri, string input = "", string method = "GET")
        {
            _uri = uri;
            _input = input;
            _method = method;
        }

        public bool Send()
        {
            try
            {
                var webrequest = System.Net.WebRequest.Create(_uri);
                webrequest.Method = _method;
                // Zero is the default length, so a null or empty input sends no body at all.
                webrequest.ContentLength = 0;
                if (_input != null && _input.Length > 0)
                {
                    // The body is encoded as UTF-8, and ContentLength is set to its byte count,
                    // not its character count, before the request stream is opened.
                    var encoding = new UTF8Encoding();
                    byte[] byte1 = encoding.GetBytes(_input);

                    webrequest.ContentLength = byte1.Length;

                    using (Stream newStream = webrequest.GetRequestStream())
                    {
                        newStream.Write(byte1, 0, byte1.Length);
                    }
                }

                var webResponse = webrequest.GetResponse();

                using (Stream receiveStream = webResponse.GetResponseStream())
                {
                    using (StreamReader readStream = new StreamReader(receiveStream))
                    {
                        Output = readStream.ReadToEnd();
                    }
                }
                webResponse.Close();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is reported and turned into false, including an error status that
                // makes GetResponse throw WebException. Output keeps whatever it held before.
                TraceInfo.Error.ReportException(ex);
                return false;
            }
        }
    }

    public class WcfHttpRawRequestFactory : ICommunicationRequestFactory
    {
        public ICommunicationRequest Create(string uri, string input, string method)
        {
            return new WcfHttpRawRequest(uri, input, method);
        }
    }
}
