using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// Encapsulates a bug
    /// </summary>
    public class Bug : IBug
    {
        #region fields

        /// <summary>
        /// Left null until Attachments is first read, so a bug with no attachments never allocates
        /// a list.
        /// </summary>
        List<IBugAttachment> _attachments;

        #endregion

        #region properties

        /// <summary>
        /// The user to whom the bug was assigned
        /// </summary>
        public virtual string AssignedTo { get; set; }        

        /// <summary>
        /// List of attachments
        /// </summary>
        public virtual List<IBugAttachment> Attachments
        {
            get
            {
                // Lazy creation means Attachments never returns null, so callers can add items
                // without checking first.
                if (_attachments == null)
                {
                    _attachments = new List<IBugAttachment>();
                }
                // The same list instance is returned on every call, so items added through the
                // getter stay on the bug.
                return _attachments;
            }            
        }

        /// <summary>
        /// The user who entered the bug
        /// </summary>
        public virtual string Author {get; set;}

        /// <summary>
        /// The date the bug was entered
        /// </summary>
        public virtual System.DateTime CreatedDate { get; set; }

        /// <summary>
        /// The detailed description of the bug
        /// </summary>
        public virtual string Description { get; set; }

        /// <summary>
        /// A unique number that defines the bug. this will be optional for bug trackers
        /// that do not use this functionality. If this is not needed, provide a -1 for backwards
        /// compatibility.
        /// </summary>
        public virtual int ID { get; set; }

        /// <summary>
        /// The priority setting
        /// </summary>
        public virtual int Priority { get; set; }

        /// <summary>
        /// The title of the bug
        /// </summary>
        public virtual string Title { get; set; }

        #endregion
    }
}
