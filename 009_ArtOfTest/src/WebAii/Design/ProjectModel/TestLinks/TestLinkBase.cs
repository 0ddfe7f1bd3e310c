using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.ProjectModel.TestLinks
{
    /// <summary>
    /// A link from a test to an outside item (a work item, a requirement page): its address, its title and
    /// the name shown for it.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/3.0.0")]
    [Serializable]
    public class TestLinkBase
    {
        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string FriendlyName { get; set; }
    }
}
