/*
 * Holds the client-side and server-side timings, sizes and status for one HTTP exchange, and
 * computes per-step totals over collections of them. Instances are ordered by the time the server
 * got the request. Total time merges the exchanges that overlap the step window into disjoint
 * spans before measuring them. Received bytes and error counts take only exchanges whose response
 * finished inside the window.
 */
using ArtOfTest.Common;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// Used to track Http Request and Response information.
    /// </summary>
    [Serializable]
    [JsonObject]
    [DebuggerDisplay("SvrGot {_serverGotRequest}, BeginResp {_serverBeginResponse}, DoneResp {_serverDoneResponse}")]
    public class HttpTrafficEvent : IComparable
    {

        public int CompareTo(object obj)
        {
            // A null argument sorts before any instance, and an argument that is not an event
            // throws.
            if (obj == null)
            {
                return 1;
            }

            HttpTrafficEvent otherHttpTrafficEvent = obj as HttpTrafficEvent;
            if (otherHttpTrafficEvent != null)
            {
                return this._serverGotRequest.CompareTo(otherHttpTrafficEvent._serverGotRequest);
            }
            else
            {
                throw new ArgumentException("Object is not a {0}".FormatWith(this.GetType().Name));
            }
        }

        public static TimeSpan CalculateTotalHttpTime(IEnumerable<HttpTrafficEvent> trafficData,
            DateTime stepStart, DateTime stepEnd)
        {
            if (trafficData == null)
            {
                throw new ArgumentNullException("trafficData", "Cannot pass in a null enumerable of traffic events");
            }

            List<MutableTuple<DateTime, DateTime>> intersections = new List<MutableTuple<DateTime, DateTime>>();

            // Merge all overlapping request/response times into their union, such that all gaps cannot be done in parallel.
            DateTime? mergedStart = null;
            DateTime? mergedEnd = null;

            // Keeps every exchange that overlaps the window at all. The merge below expects them
            // ordered by _serverGotRequest, the order CompareTo gives.
            foreach (var trafficDataItem in trafficData.Where(row => row._serverGotRequest < stepEnd && row._serverDoneResponse > stepStart))
            {
                // A request that starts before the current span ends extends that span. For
                // example, [0,5], [3,8] and [10,12] give the spans [0,8] and [10,12], while [0,5]
                // followed by [5,7] stay separate because the comparison is strict.
                if (mergedEnd != null && trafficDataItem._serverGotRequest < mergedEnd)
                {
                    if (trafficDataItem._serverDoneResponse > mergedEnd)
                    {
                        mergedEnd = trafficDataItem._serverDoneResponse;
                    }
                    continue;
                }
                // The previous span is stored only when a non-overlapping exchange starts a new
                // one.
                if (mergedStart != null)
                {
                    intersections.Add(new MutableTuple<DateTime, DateTime>(mergedStart.Value, mergedEnd.Value));
                }
                mergedStart = trafficDataItem._serverGotRequest;
                mergedEnd = trafficDataItem._serverDoneResponse;
            }
            // Stores the last open span. When no exchange matches, nothing is added.
            if (mergedStart != null && mergedEnd != null)
            {
                intersections.Add(new MutableTuple<DateTime, DateTime>(mergedStart.Value, mergedEnd.Value));
            }

            // Each merged span is passed with the step bounds to Utils.GetDateTimeIntersection,
            // and the returned times are summed, so parallel requests are not counted twice.
            return intersections.Sum(n => Utils.GetDateTimeIntersection(stepStart, stepEnd, n.First, n.Second, true));
        }

        public static UInt64 CalculateTotalReceivedDataSize(IEnumerable<HttpTrafficEvent> trafficData,
            DateTime stepStart, DateTime stepEnd)
        {
            // Both bounds are inclusive. Header and body bytes are summed as long and then cast to
            // UInt64.
            return (UInt64)trafficData.Where(t => t._serverDoneResponse >= stepStart && t._serverDoneResponse <= stepEnd).Sum(t => t._bytesReceivedBody + t._bytesReceivedHeader);
        }
        public static int CalculateErrorCount(IEnumerable<HttpTrafficEvent> trafficData,
            DateTime stepStart, DateTime stepEnd)
        {
            // Counts 4xx and 5xx responses, that is codes 400 through 599, completed within the
            // inclusive window.
            return trafficData.Where(t => t._serverDoneResponse >= stepStart && t._serverDoneResponse <= stepEnd && 400 <= t._lHttpResponseCode && t._lHttpResponseCode < 600).Count();
        }

        /// <summary>
        /// Initializes a new HttpTrafficEvent.
        /// </summary>
        public HttpTrafficEvent()
        {
        }

        public long _lHttpResponseCode;
        public string _strHttpResponseCodeString;
        public string _strResponseContentType;

        public string _strRequest;
        public string _strSuggestedFileName;
        public string _strMethod;

        public long _bytesSentHeader;
        public long _bytesSentBody;
        public long _bytesReceivedHeader;
        public long _bytesReceivedBody;

        public DateTime _clientConnected;
        public DateTime _clientBeginRequest;
        public DateTime _clientDoneRequest;
        public DateTime _clientBeginResponse;
        public DateTime _clientDoneResponse;

        public TimeSpan _dnsTime;
        public TimeSpan _connectingTime;

        public DateTime _serverConnected;
        public DateTime _serverGotRequest;
        public DateTime _serverBeginResponse;
        public DateTime _serverDoneResponse;
    }
}
