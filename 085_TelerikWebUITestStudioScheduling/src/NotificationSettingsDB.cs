/*
 * Holds one notification settings record as plain data: a Guid key, a short state value, a link to
 * one RunDB and a list of EmailDB entries, with no logic of its own.
 */
using System.Collections.Generic;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    #region _Project Access Deploy_
    public class NotificationSettingsDB
    {
        public NotificationSettingsDB()
        {
        }

        private System.Guid iD;
        public virtual System.Guid ID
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

        /// <summary>
        /// Kept as a raw short; the setter accepts any value without checking it.
        /// </summary>
        private short notifyState;
        public virtual short NotifyState
        {
            get
            {
                return this.notifyState;
            }
            set
            {
                this.notifyState = value;
            }
        }

        private RunDB runDB;
        public virtual RunDB RunDB
        {
            get
            {
                return this.runDB;
            }
            set
            {
                this.runDB = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so a new object never returns null here; with no setter,
        /// callers change the list's contents rather than replace it.
        /// </summary>
        private IList<EmailDB> emailDBs = new List<EmailDB>();
        public virtual IList<EmailDB> EmailDBs
        {
            get
            {
                return this.emailDBs;
            }
        }
    }
    #endregion
}
