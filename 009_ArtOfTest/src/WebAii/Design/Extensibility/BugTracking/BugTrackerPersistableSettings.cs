using System.Windows;
using System;
using ArtOfTest.Common.Serialization;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// Base class for bug tracker persitable settings
    /// </summary>
    [Serializable]
    public abstract class BugTrackerPersistableSettings : IXmlPersistable
    {
        #region Properties

        /// <summary>
        /// Project name
        /// </summary>
        public abstract string ProjectName { get; set; }

        /// <summary>
        /// Server name
        /// </summary>
        public abstract string ServerName { get; set; }

        #endregion

        #region IXmlPersistable

        /// <summary>
        /// For Serialization
        /// </summary>
        public virtual String RootName
        {
            // The empty string is the base default; subclasses override this to give their
            // settings a real XML root name.
            get
            {
                // Returned as a new empty string on each call, with no element name attached for
                // the base class.
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the current version of the designer (User's Current Version)
        /// used for the Static XMLBlob.
        /// </summary>
        public Version CurrentVersion
        {
            // A new Version is parsed from the designer version constant on each read, so the
            // value always follows the running designer rather than stored data.
            get { return (new Version(VersionConstants.DesignerVersion)); }
        }


        /// <summary>
        /// The XML blob of the object
        /// </summary>
        public XmlBlob XmlBlob { get; set; }

        /// <summary>
        /// Saves the object to the given Serialization store.
        /// </summary>
        /// <param name="store"></param>
        public abstract void SaveTo(XmlStoreNode store);

        /// <summary>
        /// Loads an object from the given serialization store.
        /// </summary>
        /// <param name="store"></param>
        public abstract void LoadFrom(XmlStoreNode store);

        #endregion
    }
}
