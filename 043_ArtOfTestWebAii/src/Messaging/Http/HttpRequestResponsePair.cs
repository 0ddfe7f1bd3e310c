/*
 * Reads a zipped session archive and yields one request/response pair for each session whose
 * entries all parse. Request entries under raw/ ending in _c.txt are collected and sorted, and
 * each one's prefix picks the matching _s.txt response and _m.xml timer entries. Pairs are built
 * lazily, so the archive stays open until enumeration ends or the enumerator is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Linq;
using Newtonsoft.Json;
using Ionic.Zip;

namespace ArtOfTest.WebAii.Messaging.Http
{
	public class HttpRequestResponsePair
	{
		#region HttpRequest Property
		private HttpRequest _httpRequest = null;
		public HttpRequest HttpRequest
		{
			get { return _httpRequest; }
		}
		#endregion

		#region HttpResponse Property
		private HttpResponse _httpResponse = null;
		public HttpResponse HttpResponse
		{
			get { return _httpResponse; }
		}
		#endregion

		public HttpRequestResponsePair(HttpRequest httpRequest, HttpResponse httpResponse)
		{
			_httpRequest = httpRequest;
			_httpResponse = httpResponse;
		}

		public static IEnumerable<HttpRequestResponsePair> ImportFiddlerLog(string strLogPath)
		{
			using (var saz = ZipFile.Read(strLogPath))
			{
				var clientRequests = new List<string>();

				foreach (var zipEntry in saz)
				{
					if (!zipEntry.IsDirectory && (zipEntry.FileName.StartsWith("raw/") && zipEntry.FileName.EndsWith("_c.txt")))
					{
						clientRequests.Add(zipEntry.FileName);
					}
				}
				// Ordinal sorting goes by character, not session number, so raw/10_c.txt comes
				// before raw/2_c.txt.
				clientRequests.Sort(StringComparer.Ordinal);

				foreach (var clientReqeust in clientRequests)
				{
					// The prefix keeps the raw/ folder, so raw/12_c.txt gives raw/12, which leads
					// to raw/12_s.txt and raw/12_m.xml.
					var sessionId = clientReqeust.Substring(0, clientReqeust.IndexOf('_'));

					var clientResponse = sessionId + "_s.txt";
					var timerFile = sessionId + "_m.xml";

					HttpRequestResponsePair pair = null;
					using (var memStream = new MemoryStream())
					{
						try
						{
							saz[clientReqeust].Extract(memStream);
							var request = new HttpRequest(memStream.ToArray());
							request.Initialize();

							// The stream is reused, and truncating it keeps the earlier entry's
							// bytes out of ToArray.
							memStream.Position = 0;
							memStream.SetLength(0);
							saz[clientResponse].Extract(memStream);

							var response = new HttpResponse(memStream.ToArray(), null);
							response.Initialize(true);

							memStream.Position = 0;
							memStream.SetLength(0);
							saz[timerFile].Extract(memStream);
							// Extract leaves the position at the end, so the stream is rewound
							// before XmlDocument reads it.
							memStream.Position = 0;

							var xdoc = new XmlDocument();
							xdoc.XmlResolver = null;
							xdoc.Load(memStream);

							var sessionTimers = xdoc.GetElementsByTagName("SessionTimers")[0];
							var strClientDoneRequest = sessionTimers.Attributes["ClientDoneRequest"].Value;
							var strServerDoneResponse = sessionTimers.Attributes["ServerDoneResponse"].Value;
							request.Timestamp = DateTime.Parse(strClientDoneRequest);
							response.Timestamp = DateTime.Parse(strServerDoneResponse);

							pair = new HttpRequestResponsePair(request, response);
						}
						catch
						{
							// Any failure, such as a missing entry or attribute or a date that
							// does not parse, drops only this session and moves on to the next.
							continue;
						}

						// C# does not allow yield return inside a try that has a catch, so pair is
						// assigned there and yielded here.
						yield return pair;
					}
				}
			}
		}
	}
}
