using System;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    /// <summary>
    /// Persisted description of one step of a test result that did not run.
    /// </summary>
    public class NotRunStepDescriptionsDB
    {
        private Guid iD;
        private string description;

        public NotRunStepDescriptionsDB()
        {
        }

        public virtual Guid ID
        {
            get { return iD; }
            set { iD = value; }
        }

        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}
