/*
 * Enumerates the kinds of recorded HTTP traffic entry and the traffic source choices: all, local
 * only or remote only.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Xml.Serialization;

namespace ArtOfTest.WebAii.Design.TrafficRecording
{
    public enum HttpTrafficEntityType
    {
        Unknown,
        ThinkTime,
        RequestResponsePair
    }

    public enum HttpTrafficSource
    {
        All,
        LocalOnly,
        RemoteOnly
    }

}
