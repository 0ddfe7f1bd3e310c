/*
 * Data contract for one run: the list name, its RunResult entries, start and end times, and
 * related test list names. DataContractSerializer writes only the [DataMember] properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.Execution
{
    [DataContract]
    public class MainRunResult
    {
        [DataMember]
        public string TestListName { get; set; }
        
        [DataMember]
        public List<RunResult> Results { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public List<string> TestLists { get; set; }
    }
}
