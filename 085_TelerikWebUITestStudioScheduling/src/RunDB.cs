/*
 * Holds the stored data of one run: two Guid values, a test list name, a linked ProjectInfoDB, and
 * lists of machines, notification settings and schedules. It has no logic, and every member is a
 * virtual property over a private field, so a subclass can override any accessor. The three lists
 * are created with the object and have no setters, so callers change their contents in place.
 */
namespace Telerik.WebUITestStudio.Scheduling.Data
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    public class RunDB
    {
        private Guid iD;

        private string testListName;

        private Guid iD2;

        private ProjectInfoDB projectInfoDB;

        /// <summary>
        /// Built at construction, so MachineDBs starts as an empty list rather than null unless a
        /// subclass overrides it; the other two lists behave the same way.
        /// </summary>
        private IList<MachineDB> machineDBs = new List<MachineDB>();

        private IList<NotificationSettingsDB> notificationSettingsDBs = new List<NotificationSettingsDB>();

        private IList<ScheduleDB> scheduleDBs = new List<ScheduleDB>();

        [SuppressMessage(
            "Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public RunDB()
        { 
        }

        public virtual Guid ID 
        { 
            get 
            {
                return this.iD;
            }
            set 
            {
                this.iD = value;
            }
        }
       
        public virtual string TestListName 
        {
            get 
            {
                return this.testListName;
            }
            set 
            {
                this.testListName = value;
            }
        }
        
        public virtual Guid ID2 
        {
            get 
            {
                return this.iD2;
            }
            set 
            {
                this.iD2 = value;
            }
        }
        
        /// <summary>
        /// Returns the live field, so adds and removes made by callers change this object directly.
        /// </summary>
        public virtual IList<MachineDB> MachineDBs 
        {
            get 
            {
                return this.machineDBs;
            }
        }
        
        public virtual IList<NotificationSettingsDB> NotificationSettingsDBs 
        {
            get 
            {
                return this.notificationSettingsDBs;
            }
        }
        
        /// <summary>
        /// Unlike the lists, this reference is null until it is set.
        /// </summary>
        public virtual ProjectInfoDB ProjectInfoDB 
        {
            get 
            {
                return this.projectInfoDB;
            }
            set 
            {
                this.projectInfoDB = value;
            }
        }
        
        public virtual IList<ScheduleDB> ScheduleDBs 
        {
            get 
            {
                return this.scheduleDBs;
            }
        }
    }
}
