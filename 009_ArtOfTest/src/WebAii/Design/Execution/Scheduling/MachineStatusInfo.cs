/*
 * Data contract reporting a machine's status, the running update text and the ids of its most
 * recent run results.
 */
using System;
using System.Runtime.Serialization;
using Telerik.TestStudio.Shared.Communication.Enums;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    [DataContract]
    public class MachineStatusInfo
    {
        [DataMember]
        public MachineStatus Status { get; set; }

        [DataMember]
        public string RunningUpdate { get; set; }

        [DataMember]
        public Guid[] LastRunResultsIds { get; set; }
    }
}
