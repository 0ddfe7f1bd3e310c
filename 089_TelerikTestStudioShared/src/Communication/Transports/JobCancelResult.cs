using System;
using System.Collections.Generic;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The answer to aborting one job or all of them: the ids of the jobs that were cancelled.
    /// </summary>
    public class JobCancelResult
    {
        public List<Guid> CancelledJobIds { get; set; }
    }
}
