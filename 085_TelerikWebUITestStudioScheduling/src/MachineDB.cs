/*
 * Holds one machine's record (identifier, network name, service address, operating system and a
 * short state code) plus three lists of related run, browser and run-result records that callers
 * fill in place.
 */
using System;
using System.Collections.Generic;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    public class MachineDB
    {
        public MachineDB()
        { }

        public virtual Guid ID
        {
            get { return iD; }
            set { iD = value; }
        }

        public virtual string NetworkName
        {
            get { return networkName; }
            set { networkName = value; }
        }

        public virtual string ServiceUri
        {
            get { return serviceUri; }
            set { serviceUri = value; }
        }

        public virtual string OperatingSystem
        {
            get { return operatingSystem; }
            set { operatingSystem = value; }
        }

        public virtual short DBState
        {
            get { return dBState; }
            set { dBState = value; }
        }

        /// <summary>
        /// There is no setter, so the list can't be replaced; callers add or remove items on the
        /// instance created by the field initializer.
        /// </summary>
        public virtual IList<RunDB> RunDB
        {
            get { return runDB; }
        }

        public virtual IList<BrowserInformationDB> BrowserInformationDBs
        {
            get { return browserInformationDBs; }
        }

        public virtual IList<RunResultDB> RunResultDBs
        {
            get { return runResultDBs; }
        }

        #region privateFields
        private Guid iD;

        private string networkName;

        private string serviceUri;

        private string operatingSystem;

        /// <summary>
        /// There is no range check, so any short value is stored as given.
        /// </summary>
        private short dBState;

        /// <summary>
        /// These initializers make all three collection getters return empty lists rather than null
        /// on a new instance.
        /// </summary>
        private IList<RunDB> runDB = new List<RunDB>();

        private IList<BrowserInformationDB> browserInformationDBs = new List<BrowserInformationDB>();

        private IList<RunResultDB> runResultDBs = new List<RunResultDB>();

        #endregion
    }
}
