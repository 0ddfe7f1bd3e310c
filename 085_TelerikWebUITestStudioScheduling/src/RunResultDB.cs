/*
 * Holds one run result record: identifiers, a test list name, start and end times, a file name, a
 * MachineDB reference and two child collections. Every property is virtual over a private field,
 * so subclasses can override access, and the two lists have no setter and start empty.
 */
using System;
using System.Collections.Generic;

namespace Telerik.WebUITestStudio.Scheduling.Data {
    public class RunResultDB  {
        private Guid iD;
        private string testListName;
        private DateTime startTime;
        private DateTime endTime;
        private Guid projectId;
        private string fileName;
        private MachineDB machineDB;

        #region Properties

        public virtual Guid ID {
            get { return iD; }
            set { iD = value; }
        }

        public virtual string TestListName {
            get { return testListName; }
            set { testListName = value; }
        }

        public virtual DateTime StartTime {
            get { return startTime; }
            set { startTime = value; }
        }

        public virtual DateTime EndTime {
            get { return endTime; }
            set { endTime = value; }
        }

        public virtual Guid ProjectId {
            get { return projectId; }
            set { projectId = value; }
        }
                
        public virtual string FileName {
            get { return fileName; }
            set { fileName = value; }
        }

        public virtual MachineDB MachineDB {
            get { return machineDB; }
            set { machineDB = value; }
        }

        /// <summary>
        /// Callers change the contents through this list; the reference itself cannot be replaced.
        /// </summary>
        public virtual IList<RunResultDataDB> RunResultDataDBs {
            get { return runResultDataDBs; }
        }

        public virtual IList<TestResultDB> TestResultDBs {
            get { return testResultDBs; }
        }

        #endregion

        /// <summary>
        /// Field initializers run before the constructor body, so both lists are non-null for a new
        /// instance.
        /// </summary>
        private IList<RunResultDataDB> runResultDataDBs = new List<RunResultDataDB>();
        private IList<TestResultDB> testResultDBs = new List<TestResultDB>();

        /// <summary>
        /// The scalar fields keep their defaults: Guid.Empty, null strings and MachineDB, and
        /// DateTime.MinValue times.
        /// </summary>
        public RunResultDB() {
        }
    }
}
