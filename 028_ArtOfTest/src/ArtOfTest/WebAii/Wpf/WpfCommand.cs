using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.WebAii.Wpf
{
    /// <summary>
    /// A command that the designer sends to the begin live to retrieive information.
    /// </summary>
    internal class WpfCommand : IXmlPersistable
    {
        #region Fields (3)

        private WpfCommandType _type;
        private XmlBlob _blob;
        #endregion Fields

        #region Properties (7)

        #region Public Properties (6)

        /// <summary>
        /// Gets or sets the type of this command.
        /// </summary>
        public WpfCommandType CommandType
        {
            get { return _type; }
            set { _type = value; }
        }

        public bool CloseAfterCommand { get; set; }

        #region IXmlPersistable Members

        /// <summary>
        /// Gets the root of the xml that will represent this class.
        /// </summary>
        /// <value>A string for the root node.</value>
        public string RootName
        {
            get { return "WpfCommand"; }
        }

        /// <summary>
        /// Gets the version of the current persistable type.
        /// </summary>
        /// <value>A version number.</value>
        public Version CurrentVersion
        {
            // Reported as the designer version, not a version of this type.
            get { return new Version(VersionConstants.DesignerVersion); }
        }
        #endregion IXmlPersistable Members
        #endregion Public Properties
        #endregion Properties

        #region Methods (5)


        #region Public Methods (3)

        /// <summary>
        /// Creates a command from its string form.
        /// </summary>
        internal static WpfCommand FromString(string encodedCommand)
        {
            return XmlStore.ReadFromString<WpfCommand>(encodedCommand);
        }

        /// <summary>
        /// Returns this command as a string.
        /// </summary>
        internal string AsString()
        {
            return XmlStore.SaveToString(this);
        }

        #region IXmlPersistable Members
        /// <summary>
        /// Saves all relevant data to a given xml store.
        /// </summary>
        /// <param name="store">
        /// The store to save to.
        /// </param>
        public void SaveTo(XmlStoreNode store)
        {
            store.AddAttribute("CommandType", _type);
            store.AddAttribute("CloseAfterCommand", CloseAfterCommand);
        }

        /// <summary>
        /// Loads data for this class frmo a give nstore.
        /// </summary>
        /// <param name="store">
        /// The store to load from.
        /// </param>
        public void LoadFrom(XmlStoreNode store)
        {
            _type = store.GetAttribute<WpfCommandType>("CommandType");
            // Read back by the same name it was saved under.
            CloseAfterCommand = store.GetAttribute<bool>("CloseAfterCommand");
        }

        /// <summary>
        /// Gets or sets the blob that is associated with this command.
        /// </summary>
        public XmlBlob XmlBlob
        {
            get { return _blob; }
            set { _blob = value; }
        }
        #endregion
        #endregion Public Methods
        #endregion Methods
    }
}
