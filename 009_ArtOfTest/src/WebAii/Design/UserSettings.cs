/*
 * Holds one project's designer settings together with the user's machine-local preferences, and
 * reports every change through OnPropertyChanged. OnPropertyChanged marks the object dirty, raises
 * PropertyChanged and then SettingsChanged. Project data travels as a data contract:
 * SerializeToString and DeserializeFromString wrap DataContractSerializer, and the OnDeserializing
 * and OnDeserialized hooks rebuild collections and migrate identification schemes around each
 * read. Older XML project files are read through IXmlPersistable.LoadFrom. WritePerUserSettings
 * and ReadPerUserSettings split off a subset of values into a file under the roaming application
 * data folder. CopyFrom, which Clone also uses, copies most members, and loading also pushes state
 * into the global BugTrackersFactory and ElementsGenerator.
 */
namespace ArtOfTest.WebAii.Design
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Reflection;
    using System.ServiceProcess;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Serialization;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.SourceControl;
    using ArtOfTest.Common.Design.CodeGeneration;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.Common.Design.ProjectModel;

    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.Execution.Scheduling;
    using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
    using ArtOfTest.WebAii.Design.BugTracking;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.Licensing;
using Telerik.TestStudio.Shared.Communication.Transports;

    /// <summary>
    /// The KnownType entries let the data contract serializer accept the HTML and Silverlight
    /// identification descriptor types wherever a member is declared as one of their base types.
    /// The contract namespace is part of the serialized identity, so changing it stops existing
    /// settings XML from loading.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [KnownType(typeof(HtmlIdentificationDescriptor))]
    [KnownType(typeof(ArtOfTest.WebAii.Design.Translation.Silverlight.SilverlightIdentificationDescriptor))]
    public class UserSettings : INotifyPropertyChanged, IExtensibleDataObject, ICloneable, IXmlPersistable
    {
        /// <summary>
        /// GetExistingPerUserSettingsFilename uses this name only as a fallback when the JSON file
        /// is absent. WritePerUserSettings never writes it, so after the first save the per-user
        /// data lives in the JSON file and this name is only used for reading.
        /// </summary>
        private const string UserSettingXmlFilename = "PerUserSettings.xml";
        /// <summary>
        /// This is the only per-user file that WritePerUserSettings produces.
        /// </summary>
        private const string UserSettingJsonFilename = "PerUserSettings.json";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSettings"/> class.
        /// </summary>
        public UserSettings()
        {
            // Field initializers run before this body, so every default declared with the fields
            // is already in place. The list and collection assignments here only make sure no
            // collection starts out null.
            this.codeGenLang = CodeGenerationLanguage.NotSet;
            this.urlHistory = new List<Uri>();
            // The assignment goes through the ExcludedFiles setter, which attaches the
            // CollectionChanged handler. Because the backing field is null at this point, the
            // setter also raises a change, so a newly constructed instance already reports IsDirty
            // as true.
            this.ExcludedFiles = new ObservableCollection<string>();
            this.InDevelopmentFiles = new ObservableCollection<string>();
            this.disabledTranslators = new List<string>();
            this.bugTrackerPersistableSettings = new Dictionary<string, BugTrackerPersistableSettings>();
            this.activeBugTrackers = new List<string>();

            // The default schemes must exist before ResetProjectReferences runs. Both calls build
            // state that a later DeserializeFromString or CopyFrom overwrites completely.
            PopulateDefaultIdentificationOptionsSchemes();
            // Fills ProjectReferences from the assemblies already loaded in the current AppDomain,
            // so two instances built in different processes can start with different reference
            // lists.
            ResetProjectReferences();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSettings"/> class from older settings data.
        /// </summary>
        /// <param name="data">The backwards compatible data.</param>
        internal UserSettings(BackwardsCompatibleUserSettingsData11 data)
        {
            // Calling the deserialization hooks by hand gives this legacy constructor the same
            // starting state and the same scheme migration as a data contract read. The fields
            // below are then filled between the two hooks. ProjectReferences stays empty here,
            // because OnDeserializing does not call ResetProjectReferences.
            OnDeserializing(new StreamingContext(StreamingContextStates.Other));

            // Values are written straight into the backing fields, so none of these assignments
            // raises PropertyChanged or SettingsChanged.
            this.baseClassName = data.BaseClassName;
            this.uriRecordMode = data.UrlRecordMode;
            this.highlightBorderColor = data.HighlightBorderColor;
            this.highlightBorderSize = data.HighlightBorderSize;
            this.generatedElementIdentificationType = data.GeneratedElementIdentificationType;
            // Replaces the empty list that OnDeserializing created with the legacy object's own
            // list instance. That list is not copied.
            this.urlHistory = data.UrlHistory;
            this.absoluteDragDrop = data.AbsoluteDragDrop;
            this.imageScalePercentage = data.ImageScalePercentage;
            this.selectedIdentificationScheme = data.SelectedIdentificationScheme;
            this.unitTestTypeGeneration = data.UnitTestTypeCodeGeneration;

            // Runs after selectedIdentificationScheme has been copied, so a legacy selection named
            // "Default" is renamed and applied to ElementsGenerator.
            OnDeserialized(new StreamingContext(StreamingContextStates.Other));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the qc user.
        /// </summary>
        /// <value>The name of the qc user.</value>
        [DataMember(Name = "QcUserName", IsRequired = false)]
        public string QcUserName
        {
            // Like the other Qc, Tp and TfsUserName setters, this setter raises a change on every
            // assignment, including one that repeats the current value. Each such assignment
            // therefore marks the object dirty.
            get
            {
                return this.qcUserName;
            }

            set
            {
                this.qcUserName = value;
                OnPropertyChanged("QcUserName");
            }
        }

        /// <summary>
        /// Gets or sets the qc password.
        /// </summary>
        /// <value>The qc password.</value>
        public string QcPassword { get; set; }

        /// <summary>
        /// This is the encrypted password as we don't want to save the password unencrypted
        /// </summary>
        [DataMember(Name = "QcPassword", IsRequired = false)]
        public string QcPasswordEncrypted
        {
            // Only this encrypted form is a data member, stored under the name "QcPassword". The
            // plain QcPassword auto-property carries no DataMember attribute, so the clear text
            // never reaches the data contract.
            get
            {
                // The value is encrypted again on every read, so each serialization pass calls the
                // licensing LicenseManager.
                return Telerik.Licensing.LicenseManager.EncryptString(this.QcPassword);
            }

            set
            {
                // DecryptPassword returns the stored text unchanged when decryption fails with
                // FormatException or yields an empty result. The notification names "QcPassword",
                // not this property.
                this.QcPassword = DecryptPassword(value);
                OnPropertyChanged("QcPassword");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [qc skip auth dialog].
        /// </summary>
        /// <value><c>true</c> if [qc skip auth dialog]; otherwise, <c>false</c>.</value>
        [DataMember(Name = "QcSkipAuthDialog", IsRequired = false)]
        public bool QcSkipAuthDialog
        {
            get
            {
                return this.qcSkipAuthDialog;
            }

            set
            {
                this.qcSkipAuthDialog = value;
                OnPropertyChanged("QcSkipAuthDialog");
            }
        }

        /// <summary>
        /// Gets or sets the qc domain.
        /// </summary>
        /// <value>The qc domain.</value>
        [DataMember(Name = "QcDomain", IsRequired = false)]
        public string QcDomain
        {
            get
            {
                return this.qcDomain;
            }

            set
            {
                this.qcDomain = value;
                OnPropertyChanged("QcDomain");
            }
        }

        /// <summary>
        /// Gets or sets the qc project.
        /// </summary>
        /// <value>The qc project.</value>
        [DataMember(Name = "QcProject", IsRequired = false)]
        public string QcProject
        {
            get
            {
                return this.qcProject;
            }

            set
            {
                this.qcProject = value;
                OnPropertyChanged("QcProject");
            }
        }

        /// <summary>
        /// Gets or sets the name of the TFS user.
        /// </summary>
        /// <value>The name of the TFS user.</value>
        [DataMember(Name = "TfsUserName", IsRequired = false)]
        public string TfsUserName
        {
            get
            {
                return this.tfsUserName;
            }

            set 
            {
                this.tfsUserName = value;
                this.OnPropertyChanged("TfsUserName");
            }
        }

        /// <summary>
        /// Gets or sets the TFS password.
        /// </summary>
        /// <value>The TFS password.</value>
        public string TfsPassword { get; set; }

        /// <summary>
        /// This is the encrypted password as we don't want to save the password unencrypted
        /// </summary>
        [DataMember(Name = "TfsPassword", IsRequired = false)]
        public string TfsPasswordEncrypted
        {
            get
            {
                // Uses the same scheme as QcPasswordEncrypted: only the encrypted text is a data
                // member, under the name "TfsPassword".
                return Telerik.Licensing.LicenseManager.EncryptString(this.TfsPassword);
            }

            set
            {
                // The fallback in DecryptPassword lets a value saved without encryption still load
                // as the password.
                this.TfsPassword = DecryptPassword(value);
                OnPropertyChanged("TfsPassword");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [TFS skip auth dialog].
        /// </summary>
        /// <value><c>true</c> if [TFS skip auth dialog]; otherwise, <c>false</c>.</value>
        [DataMember(Name = "TfsSkipAuthDialog", IsRequired = false)]
        public bool TfsSkipAuthDialog
        {
            get
            {
                return this.tfsSkipAuthDialog;
            }

            set
            {
                this.tfsSkipAuthDialog = value;
                OnPropertyChanged("TfsSkipAuthDialog");
            }
        }

        /// <summary>
        /// Gets or sets the TFS domain.
        /// </summary>
        /// <value>The TFS domain.</value>
        [DataMember(Name = "TfsDomain", IsRequired = false)]
        public string TfsDomain
        {
            get
            {
                return this.tfsDomain;
            }

            set
            {
                // Unlike TfsUserName, this setter compares first, so assigning the current value
                // is silent. ReadPerUserSettings writes through this setter, so loading a
                // different domain raises a change.
                if (this.tfsDomain != value)
                {
                    this.tfsDomain = value;
                    this.OnPropertyChanged("TfsDomain");
                }
            }
        }

        /// <summary>
        /// Gets or sets the url of the TeamPulse server.
        /// </summary>
        /// <value>The url of the TeamPulse server.</value>
        [DataMember(Name = "TeamPulseServerUrl", IsRequired = false)]
        public string TeamPulseServerUrl
        {
            get
            {
                return this.teamPulseServerUrl;
            }

            set
            {
                // The comparison is ordinal, and the field starts out as string.Empty rather than
                // null. LoadFrom only overwrites it when the stored URL is non-empty.
                if (this.teamPulseServerUrl != value)
                {
                    this.teamPulseServerUrl = value;
                    this.OnPropertyChanged("TeamPulseServerUrl");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the Tp user.
        /// </summary>
        /// <value>The name of the Tp user.</value>
        [DataMember(Name = "TpUserName", IsRequired = false)]
        public string TpUserName
        {
            get
            {
                return this.tpUserName;
            }

            set
            {
                this.tpUserName = value;
                OnPropertyChanged("TpUserName");
            }
        }

        /// <summary>
        /// Gets or sets the Tp password.
        /// </summary>
        /// <value>The Tp password.</value>
        public string TpPassword { get; set; }

        /// <summary>
        /// This is the encrypted password as we don't want to save the password unencrypted
        /// </summary>
        [DataMember(Name = "TpPassword", IsRequired = false)]
        public string TpPasswordEncrypted
        {
            get
            {
                // Uses the same scheme as QcPasswordEncrypted, under the data member name
                // "TpPassword".
                return Telerik.Licensing.LicenseManager.EncryptString(this.TpPassword);
            }

            set
            {
                // The plain TpPassword is also what WritePerUserSettings passes to the per-user
                // file as Password.
                this.TpPassword = DecryptPassword(value);
                OnPropertyChanged("TpPassword");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Tp use windows auth].
        /// </summary>
        /// <value><c>true</c> if [Tp use windows auth]; otherwise, <c>false</c>.</value>
        [DataMember(Name = "TpUseWindowsAuth", IsRequired = false)]
        public bool TpUseWindowsAuth
        {
            get
            {
                return this.tpUseWindowsAuth;
            }

            set
            {
                this.tpUseWindowsAuth = value;
                OnPropertyChanged("TpUseWindowsAuth");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Tp skip auth dialog].
        /// </summary>
        /// <value><c>true</c> if [Tp skip auth dialog]; otherwise, <c>false</c>.</value>
        [DataMember(Name = "TpSkipAuthDialog", IsRequired = false)]
        public bool TpSkipAuthDialog
        {
            get
            {
                return this.tpSkipAuthDialog;
            }

            set
            {
                this.tpSkipAuthDialog = value;
                OnPropertyChanged("TpSkipAuthDialog");
            }
        }

        /// <summary>
        /// Gets or sets the last selected project id on TeamPulse server.
        /// </summary>
        /// <value>The last selected project id on TeamPulse server.</value>
        [DataMember(Name = "TpDefaultProjectId", IsRequired = false)]
        public int TeamPulseDefaultProjectId
        {
            get
            {
                return this.teamPulseDefaultProjectId;
            }

            set
            {
                // The field's initializer is -1, which is distinct from every real project id the
                // setter might receive. LoadFrom overwrites it with whatever integer the store
                // returns.
                if (this.teamPulseDefaultProjectId != value)
                {
                    this.teamPulseDefaultProjectId = value;
                    this.OnPropertyChanged("TeamPulseDefaultProjectId");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether WPF window state changes should be recorded. Applicable for NaitiveWpf Apps only.
        /// </summary>
        /// <value><c>true</c> if WPF window state changes should be recorded; otherwise, <c>false</c>.</value>
        [DataMember(Name = "RecordWpfWindowStateChanged", IsRequired = false)]
        public bool RecordWpfWindowStateChanged
        {
            get
            {
                return this.recordWpfWindowStateChanged;
            }

            set
            {
                if (this.recordWpfWindowStateChanged != value)
                {
                    this.recordWpfWindowStateChanged = value;
                    this.OnPropertyChanged("RecordWpfWindowStateChanged");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the web recorder keeps from listening to the browser's
        /// UI Automation elements for dialogs while recording.
        /// </summary>
        [DataMember(Name = "DisableUIAUsage", IsRequired = false)]
        public bool DisableUIAUsage
        {
            get
            {
                return this.disableUIAUsage;
            }

            set
            {
                // DisableUIAUsage is not copied by CopyFrom and is not written to the per-user
                // file, so it persists only through the data contract.
                if (this.disableUIAUsage != value)
                {
                    this.disableUIAUsage = value;
                    this.OnPropertyChanged("DisableUIAUsage");
                }
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether to prompt for name when adding an element.
		/// </summary>
		/// <value>
		/// <c>true</c> if name prompt, after add element, is displayed; otherwise, <c>false</c>.
		/// </value>
        [DataMember(Name = "PromptNameOnAddElement")]
        public bool PromptNameOnAddElement 
		{
            // The field starts out true. LoadFrom reads the stored flag without a guard, so an old
            // file replaces that default with whatever GetValue returns.
            get { return this.promptNameOnAddElement; }
            set
            {
                this.promptNameOnAddElement = value;
                OnPropertyChanged("PromptNameOnAddElement");
            }
        }

        /// <summary>
        /// Gets or sets the default WPF application path.
        /// </summary>
        /// <value>
        /// The default WPF application path.
		/// </value>
        [DataMember(Name = "DefaultWPFApplication")]
        public string DefaultWPFApplication
		{
            // Holds the path as entered, which may contain environment variable references.
            // Readers that need a usable path go through ExpandedDefaultWpfAppPath.
            get { return this.defaultWPFApplication; }
            set 
            {
                // Only a different string raises a change. Compared as ordinal text, so a change
                // of case alone still counts as different.
                if (this.defaultWPFApplication != value)
                {
                    this.defaultWPFApplication = value;
                    OnPropertyChanged("DefaultWPFApplication");
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether to use Use legacy silverlight find logic (Client element unique id logic) or Use new recording logic (Fully qualified UI element path logic)
        /// </summary>
        /// <value>
        /// <c>true</c> if the legacy find logic is used; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "UseLegacySilverlightFindLogic")]
        public bool UseLegacySilverlightFindLogic
        {
            get {
                return this.useLegacySilverlightFindLogic;
            }
            set
            {
                if (this.useLegacySilverlightFindLogic != value)
                {
                    this.useLegacySilverlightFindLogic = value;
                    OnPropertyChanged("UseLegacySilverlightFindLogic");
                }
            }
        }
        

        /// <summary>
        /// Gets the expanded default wpf app path.
        /// </summary>
        /// <value>The expanded default wpf app path.</value>
        internal string ExpandedDefaultWpfAppPath
        {
            get
            {
                // Expands %NAME% references with Environment.ExpandEnvironmentVariables; for
                // example "%USERPROFILE%\app.exe" becomes the full profile path followed by
                // \app.exe. Null and empty values skip expansion and are returned as they are.
                if (!string.IsNullOrEmpty(defaultWPFApplication))
                {
                    return Environment.ExpandEnvironmentVariables(defaultWPFApplication);
                }

                return defaultWPFApplication;
            }
        }

        /// <summary>
        /// Gets or sets the project guid.
        /// </summary>
        /// <value>The project guid.</value>
        [ReadOnly(true)]
        [DataMember]
        public Guid ProjectGuid
        {
            // ReadOnly(true) keeps property grids from editing this value. The setter is internal,
            // and InitNewPropertiesDefaultValuesV2 writes the field directly to give a project a
            // fresh Guid when it has none.
            get
            {
                return this.projectGuid;
            }

            internal set
            {
                if (this.projectGuid != value)
                {
                    this.projectGuid = value;
                    OnPropertyChanged("ProjectGuid");
                }
            }
        }


        /// <summary>
        /// If not null, then the project is under source control.
        /// </summary>
        [DataMember]
        internal IRepositoryInfo SourceControlRepository
        {
            get
            {
                return sourceControlRepository;
            }

            // Raises a change only when the repository really differs. Existing null and new null
            // stay silent. A change from null to a value, or from a value to null, is reported.
            // When both are set and the old one has ServerInfo, a change is reported if ServerInfo
            // is not equal or RemotePath differs ordinally.
            set
            {
                bool serverInfoChanged = false;

                if (value != null && sourceControlRepository != null && sourceControlRepository.ServerInfo != null)
                {
                    if (!sourceControlRepository.ServerInfo.Equals(value.ServerInfo) ||
                        !string.Equals(sourceControlRepository.RemotePath, value.RemotePath, StringComparison.Ordinal))
                    {
                        serverInfoChanged = true;
                    }
                }
                else if (value != null || sourceControlRepository != null)
                {
                    // Also reached when both sides are non-null but the current repository has no
                    // ServerInfo, so such a replacement is always reported.
                    serverInfoChanged = true;
                }

                // The new reference is stored even when no change is reported, so an equal but
                // distinct object still replaces the old one.
                sourceControlRepository = value;

                if (serverInfoChanged)
                {
                    OnPropertyChanged("SourceControlRepository");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is online].
        /// </summary>
        /// <value><c>true</c> if [is online]; otherwise, <c>false</c>.</value>
        [DataMember]
        internal bool IsOnline
        {
            get
            {
                return this.sourceControlOnline;
            }

            set
            {
                if (this.sourceControlOnline != value)
                {
                    this.sourceControlOnline = value;
                    this.OnPropertyChanged("IsOnline");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the project.
        /// </summary>
        /// <value>The type of the project.</value>
        [DataMember]
        internal CodeGenerationLanguage ProjectLanguage
        {
            // Starts as CodeGenerationLanguage.NotSet from both the field initializer and the
            // constructor. CopyFrom and LoadFrom are the only paths in this class that change it
            // apart from this setter.
            get
            {
                return this.codeGenLang;
            }

            set
            {
                if (this.codeGenLang != value)
                {
                    this.codeGenLang = value;
                    this.OnPropertyChanged("ProjectLanguage");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this object is dirty.
        /// </summary>
        /// <value><c>true</c> if this object is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            // OnPropertyChanged sets this flag on every notification. It is cleared by
            // DeserializeFromString and by the IsDirty assignment inside CopyFrom.
            get
            {
                return this.isDirty;
            }

            set
            {
                // nothing is being done with the value of the IsDirty property being passed in
                this.isDirty = false; // Always false
            }
        }

        /// <summary>
        /// Gets or sets the project references.
        /// </summary>
        /// <value>The project references.</value>
        [DataMember]
        public AssemblyReferenceCollection ProjectReferences
        {
            // Returns the live collection, so callers add or remove references in place. Those
            // edits raise PropertyChanged("ProjectReferences") through the CollectionChanged
            // handler.
            get
            {
                return projectReferences;
            }

            // Replacing the collection raises no notification of its own, unlike the file list
            // setters. Only later edits to the new collection are reported.
            private set
            {
                // Detaching from the old instance keeps a discarded collection from marking this
                // object dirty when someone else edits it.
                if (projectReferences != null)
                {
                    this.projectReferences.CollectionChanged -= this.ProjectReferences_CollectionChanged;
                }

                // Always stores a fresh copy, so the list passed in and the stored collection
                // never share an instance.
                this.projectReferences = new AssemblyReferenceCollection(value);

                if (projectReferences != null)
                {
                    this.projectReferences.CollectionChanged += this.ProjectReferences_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Gets or sets the schedule server URL.
        /// </summary>
        /// <value>The schedule server URL.</value>
        [DataMember]
        internal string ScheduleServerUrl
        {
            // Reading this property can change state. When the field is null or empty, the getter
            // assigns Communicator.DefaultServiceUrl through the setter, which raises
            // PropertyChanged and marks the object dirty. CopyFrom reads the source through this
            // getter, so the source object can be modified by being copied.
            get
            {
                if (string.IsNullOrEmpty(this.scheduleServerUrl))
                {
                    // lazy initialization
                    this.ScheduleServerUrl = Communicator.DefaultServiceUrl;
                    return scheduleServerUrl;
                }

                return scheduleServerUrl;
            }

            set
            {
                if (this.scheduleServerUrl != value)
                {
                    scheduleServerUrl = value;
                    OnPropertyChanged("ScheduleServerUrl");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is a remote schedule server.
        /// </summary>
        /// <value><c>true</c> if it is a remote schedule server; otherwise, <c>false</c>.</value>
        [DataMember(IsRequired = false)]
        internal bool IsScheduleServerRemote
        {
            // Not copied by CopyFrom and not read by LoadFrom, so only the data contract carries
            // it.
            get
            {
                return this.isScheduleServerRemote;
            }
            set
            {
                if (this.isScheduleServerRemote != value)
                {
                    this.isScheduleServerRemote = value;
                    this.OnPropertyChanged("IsScheduleServerRemote");
                }
            }
        }

        /// <summary>
        /// Gets or sets the email settings to use when sending scheduled runs notifications.
        /// </summary>
        /// <value>The email settings.</value>
        [DataMember]
        internal NotificationSettings NotificationSettings
        {
            // Stored by reference with an unconditional notification. CopyFrom shares the same
            // NotificationSettings instance between source and target.
            get
            {
                return this.notificationSettings;
            }
            set
            {
                this.notificationSettings = value;
                OnPropertyChanged("NotificationSettings");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether scheduled run should use the version associated with the source control or not, if it is bound.
        /// </summary>
        internal bool ScheduledUseTFSVersion
        {
            // Has no DataMember attribute. It is filled by LoadFrom from older XML and copied by
            // CopyFrom, but a data contract round trip resets it to false.
            get
            {
                return scheduledUseTFSVersion;
            }
            set
            {
                if (this.scheduledUseTFSVersion != value)
                {
                    this.scheduledUseTFSVersion = value;
                    this.OnPropertyChanged("ScheduledUseTFSVersion");
                }
            }
        }

        /// <summary>
        /// Gets or sets the trackActiveFileSolutionExplorer.
        /// </summary>
        /// <value></value>
        public bool TrackActiveFile
        {
            // Has no DataMember attribute. It persists through the per-user file written by
            // WritePerUserSettings.
            get
            {
                return this.trackActiveFile;
            }
            set
            {
                if (this.trackActiveFile != value)
                {
                    this.trackActiveFile = value;
                }

                // Sits outside the comparison, so every assignment raises a change, even an
                // unchanged one. ReadPerUserSettings and CopyFrom assign it, which means both
                // always leave the object dirty.
                this.OnPropertyChanged("TrackActiveFile");
            }
        }

        /// <summary>
        /// Gets or sets the webComponents.
        /// </summary>
        /// <value></value>
        [DataMember(Name = "WebComponents")]
        public bool WebComponents
        {
            get
            {
                return this.webComponents;
            }
            set
            {
                if (this.webComponents != value)
                {
                    this.webComponents = value;
                }

                // Same pattern as TrackActiveFile: the comparison only guards the field write, and
                // the notification always fires.
                this.OnPropertyChanged("WebComponents");
            }
        }

        /// <summary>
        /// Gets or sets the preserveProjectState.
        /// </summary>
        /// <value></value>
        public bool PreserveProjectState
        {
            get
            {
                return this.preserveProjectState;
            }
            set
            {
                if (this.preserveProjectState != value)
                {
                    this.preserveProjectState = value;
                }

                // Always raises, like TrackActiveFile. The value persists through the per-user
                // file rather than the data contract.
                this.OnPropertyChanged("PreserveProjectState");
            }
        }        
        /// <summary>
        /// Handles the Project references changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void ProjectReferences_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Forwards any add, remove or replace inside the references collection as a
            // property-level change.
            OnPropertyChanged("ProjectReferences");
        }

        /// <summary>
        /// Gets the project version.
        /// </summary>
        /// <value>The project version.</value>
        [DataMember]
        public string ProjectVersion
        {
            get
            {
                return this.projectVersion;
            }

            // LoadFrom ends by parsing this value with new Version, so by then it must be a dotted
            // version string.
            internal set
            {
                if (!string.Equals(this.projectVersion, value))
                {
                    this.projectVersion = value;
                    OnPropertyChanged("ProjectVersion");
                }
            }
        }

        /// <summary>
        /// Gets or sets the project namespace.
        /// </summary>
        /// <value>The namespace.</value>
        [DataMember]
        public string Namespace
        {
            get
            {
                return this.projectNamespace;
            }

            set
            {
                // Namespaces compare ordinally, so "Tests" and "tests" count as different values
                // and raise a change.
                if (!string.Equals(this.projectNamespace, value, StringComparison.Ordinal))
                {
                    this.projectNamespace = value;
                    OnPropertyChanged("Namespace");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the project assembly.
        /// </summary>
        /// <value>The name of the assembly.</value>
        [DataMember]
        public string AssemblyName
        {
            get
            {
                return this.projectAssemblyName;
            }

            set
            {
                // The two-argument string.Equals is ordinal, so this behaves like the Namespace
                // comparison.
                if (!string.Equals(this.projectAssemblyName, value))
                {
                    this.projectAssemblyName = value;
                    OnPropertyChanged("AssemblyName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        [DataMember]
        public string OutputFolder
        {
            get
            {
                return this.projectOutputFolder;
            }

            set
            {
                // The case-insensitive comparison treats "C:\Out" and "c:\out" as equal. Such an
                // assignment is ignored, and the old casing is kept.
                if (!string.Equals(this.projectOutputFolder, value, StringComparison.OrdinalIgnoreCase))
                {
                    this.projectOutputFolder = value;
                    OnPropertyChanged("OutputFolder");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save project changes prompt should be skipped or not.
        /// </summary>
        internal bool SkipSavePrompt
        {
            // Has no DataMember attribute. It travels only through the per-user file.
            get
            {
                return skipSavePrompt;
            }
            set
            {
                if (skipSavePrompt != value)
                {
                    skipSavePrompt = value;
                    OnPropertyChanged("SkipSavePrompt");
                }
            }
        }

        /// <summary>
        /// Keyed by project Guid, so one user file keeps a separate prompt choice for each project.
        /// There is no change notification. ReadPerUserSettings replaces a missing dictionary with
        /// an empty one.
        /// </summary>
        internal Dictionary<Guid, bool> SkipUploadScheduledJobToStoragePromptPerProject
        {
            get => skipUploadScheduledJobToStoragePromptPerProject;
            set => skipUploadScheduledJobToStoragePromptPerProject = value;
        }

        /// <summary>
        /// Gets or sets the excluded files.
        /// </summary>
        /// <value>The excluded files.</value>
        [DataMember]
        internal IList<string> ExcludedFiles
        {
            get
            {
                return excludedFiles;
            }

            set
            {
                // Assigning the collection that is already stored returns at once without rewiring
                // or notifying.
                if (!object.ReferenceEquals(excludedFiles, value))
                {
                    bool doPropertyChange = false;

                    // The old collection is unhooked even when the new contents turn out equal,
                    // because a new instance is always stored below.
                    if (excludedFiles != null)
                    {
                        excludedFiles.CollectionChanged -= this.ExcludedFiles_CollectionChanged;
                    }

                    // check if need to force property change notifcation
                    if ((excludedFiles == null && value != null) ||
                        (excludedFiles != null && value == null))
                    {
                        // Going from null to a list, or from a list to null, always counts as a
                        // change.
                        doPropertyChange = true;
                    }
                    else if (excludedFiles != null && value != null)
                    {
                        // With equal counts, a change is reported only when some current entry is
                        // missing from the new list, compared without case. For example, replacing
                        // ["a.cs","b.cs"] with ["A.CS","b.cs"] raises nothing, yet the stored
                        // casing becomes the new one.
                        if (excludedFiles.Count != value.Count)
                        {
                            doPropertyChange = true;
                        }
                        else if (!this.excludedFiles.All(ef => value.Contains(ef, StringComparer.OrdinalIgnoreCase)))
                        {
                            doPropertyChange = true;
                        }
                    }

                    // A null value is stored as an empty collection, so the getter never returns
                    // null after any assignment. The caller's list is copied, not kept.
                    excludedFiles = new ObservableCollection<string>(value ?? Enumerable.Empty<string>());

                    if (excludedFiles != null)
                    {
                        excludedFiles.CollectionChanged += this.ExcludedFiles_CollectionChanged;
                    }

                    // When the rules above find no difference, the swap is silent.
                    if (doPropertyChange)
                    {
                        OnPropertyChanged("ExcludedFiles");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the in-development files.
        /// </summary>
        /// <value>The in-development include files.</value>
        [DataMember]
        internal IList<string> InDevelopmentFiles
        {
            get
            {
                return inDevelopmentFiles;
            }

            set
            {
                // Follows the same rules as the ExcludedFiles setter: reference-equal values are
                // ignored, null transitions and count changes notify, and content is compared
                // without case.
                if (!object.ReferenceEquals(inDevelopmentFiles, value))
                {
                    bool doPropertyChange = false;

                    if (inDevelopmentFiles != null)
                    {
                        inDevelopmentFiles.CollectionChanged -= this.InDevelopmentFiles_CollectionChanged;
                    }

                    // check if need to force property change notifcation
                    if ((inDevelopmentFiles == null && value != null) ||
                        (inDevelopmentFiles != null && value == null))
                    {
                        doPropertyChange = true;
                    }
                    else if (inDevelopmentFiles != null && value != null)
                    {
                        if (inDevelopmentFiles.Count != value.Count)
                        {
                            doPropertyChange = true;
                        }
                        else if (!this.inDevelopmentFiles.All(ef => value.Contains(ef, StringComparer.OrdinalIgnoreCase)))
                        {
                            doPropertyChange = true;
                        }
                    }

                    // Stores an empty collection for null, and a copy otherwise, just like
                    // ExcludedFiles.
                    inDevelopmentFiles = new ObservableCollection<string>(value ?? Enumerable.Empty<string>());

                    if (inDevelopmentFiles != null)
                    {
                        inDevelopmentFiles.CollectionChanged += this.InDevelopmentFiles_CollectionChanged;
                    }

                    if (doPropertyChange)
                    {
                        OnPropertyChanged("InDevelopmentFiles");
                    }
                }
            }
        }

        /// <summary>
        /// Handles the excluded files collection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void ExcludedFiles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Turns edits made inside the collection into a property-level change, which also
            // marks the object dirty.
            OnPropertyChanged("ExcludedFiles");
        }

        /// <summary>
        /// Handles the in-development files collection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void InDevelopmentFiles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("InDevelopmentFiles");
        }

        /// <summary>
        /// Gets or sets the disabled translators.
        /// </summary>
        /// <value>The disabled translators.</value>
        [DataMember]
        internal IList<string> DisabledTranslators
        {
            // The getter returns the live list, and edits to it raise no notification. CopyFrom
            // and LoadFrom replace the field directly.
            get
            {
                return disabledTranslators;
            }

            private set
            {
                // Copying into a new List means the caller's list is never aliased. A null value
                // throws ArgumentNullException from the List constructor.
                disabledTranslators = new List<string>(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether find expression settings,
        /// should skip showing the warning of using set data.
        /// </summary>
        [DataMember]
        public bool SkipFindExpressionSetDataDrivenWarning
        {
            // Raises on every assignment. The value is persisted both as a data member and in the
            // per-user file.
            get
            {
                return skipFindExpressionSetDataDrivenWarning;
            }

            set
            {
                skipFindExpressionSetDataDrivenWarning = value;
                OnPropertyChanged("SkipFindExpressionSetDataDrivenWarning");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether test studio should show welcome screen
        /// when document that includes load tests is opened.
        /// </summary>
        public bool ShowLoadFeatureTour
        {
            // Starts true. It has no DataMember attribute, so the value survives only through the
            // per-user file and CopyFrom.
            get
            {
                return this.showLoadFeatureTour;
            }
            set
            {
                if (this.showLoadFeatureTour != value)
                {
                    this.showLoadFeatureTour = value;
                    OnPropertyChanged("ShowLoadFeatureTour");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether test studio should show tips
        /// in Load Handlers View.
        /// </summary>
        public bool StopShowingHandlerViewTips
        {
            // This flag and the other StopShowing flags below are all per-user values. They are
            // written and read by the per-user file methods and copied by CopyFrom.
            get
            {
                return this.stopShowingHandlerViewTips;
            }
            set
            {
                if (this.stopShowingHandlerViewTips != value)
                {
                    this.stopShowingHandlerViewTips = value;
                    OnPropertyChanged("StopShowingHandlerViewTips");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether test studio should show tips
        /// in Load Conditions View.
        /// </summary>
        public bool StopShowingLoadConditionsViewTips
        {
            get
            {
                return this.stopShowingLoadConditionsViewTips;
            }
            set
            {
                if (this.stopShowingLoadConditionsViewTips != value)
                {
                    this.stopShowingLoadConditionsViewTips = value;
                    OnPropertyChanged("StopShowingLoadConditionsViewTips");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether test studio should show tips
        /// in Load Results View.
        /// </summary>
        public bool StopShowingLoadResultsViewTips
        {
            get
            {
                return this.stopShowingLoadResultsViewTips;
            }
            set
            {
                if (this.stopShowingLoadResultsViewTips != value)
                {
                    this.stopShowingLoadResultsViewTips = value;
                    OnPropertyChanged("StopShowingLoadResultsViewTips");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether test studio should show tips
        /// in Load User Groups View.
        /// </summary>
        public bool StopShowingLoadUserGroupsViewTips
        {
            get
            {
                return this.stopShowingLoadUserGroupsViewTips;
            }
            set
            {
                if (this.stopShowingLoadUserGroupsViewTips != value)
                {
                    this.stopShowingLoadUserGroupsViewTips = value;
                    OnPropertyChanged("StopShowingLoadUserGroupsViewTips");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether test studio should show tips
        /// in Load Run View.
        /// </summary>
        public bool StopShowingLoadRunViewTips
        {
            get
            {
                return this.stopShowingLoadRunViewTips;
            }
            set
            {
                if (this.stopShowingLoadRunViewTips != value)
                {
                    this.stopShowingLoadRunViewTips = value;
                    OnPropertyChanged("StopShowingLoadRunViewTips");
                }
            }
        }

        /// <summary>
        /// Gets or sets the persistable settings of the bug tracker
        /// </summary>
        [DataMember]
        internal Dictionary<string, BugTrackerPersistableSettings> BugTrackerPersistableSettings
        {
            get
            {
                // Every read first initializes the global bug tracker factory and replaces a null
                // dictionary or list with an empty one. A data contract read can leave these
                // fields null, because it skips the constructor.
                InitializeBugTrackersCollections();
                return bugTrackerPersistableSettings;
            }
            set
            {
                bugTrackerPersistableSettings = value;
                OnPropertyChanged("BugTrackerPersistableSettings");
            }
        }

        private void InitializeBugTrackersCollections()
        {
            // Called on every access of BugTrackerPersistableSettings or ActiveBugTrackers, before
            // the null checks.
            BugTrackersFactory.Current.Initialize();

            if (bugTrackerPersistableSettings == null)
            {
                bugTrackerPersistableSettings = new Dictionary<string, BugTrackerPersistableSettings>();
            }

            if (activeBugTrackers == null)
            {
                activeBugTrackers = new List<string>();
            }
        }

        /// <summary>
        /// Gets or sets the active bugtracker of the project
        /// </summary>
        [DataMember]
        internal List<string> ActiveBugTrackers
        {
            // Shares InitializeBugTrackersCollections with the settings dictionary, so reading
            // either property guarantees both fields are non-null.
            get
            {
                InitializeBugTrackersCollections();
                return activeBugTrackers;
            }
            set
            {
                activeBugTrackers = value;
                OnPropertyChanged("ActiveBugTrackers");
            }
        }

        /// <summary>
        /// Gets or sets the BugTitleMask.
        /// </summary>        
        [DataMember(Name = "BugTitleMask")]
        public string BugTitleMask
        {
            // Holds the mask with named placeholders. FormattedBugTitleMask turns it into a
            // composite format string.
            get
            {
                return bugTitleMask;
            }
            set
            {
                bugTitleMask = value;
                OnPropertyChanged("BugTitleMask");
            }
        }

        /// <summary>
        /// Gets or sets whether we should add attachment to the bug or to leave it without attachment.
        /// </summary>        
        [DataMember(Name = "BugAddAttachment")]
        public bool BugAddAttachment
        {
            get
            {
                return bugAddAttachment;
            }
            set
            {
                bugAddAttachment = value;
                OnPropertyChanged("BugAddAttachment");
            }
        }

        /// <summary>
        /// Gets or sets whether we should auto-submit the bug after end record or to leave it in submission window.
        /// </summary>        
        [DataMember(Name = "BugAutoSubmit")]
        public bool BugAutoSubmit
        {
            get { return bugAutoSubmit; }
            set
            {
                bugAutoSubmit = value;
                OnPropertyChanged("BugAutoSubmit");
            }
        }

        /// <summary>
        /// Gets or sets the BugDescriptionMask.
        /// </summary>        
        [DataMember(Name = "BugDescriptionMask")]
        public string BugDescriptionMask
        {
            // Raises on every assignment. FormattedBugDescriptionMask derives the format string
            // from this value.
            get
            {
                return bugDescriptionMask;
            }
            set
            {
                bugDescriptionMask = value;
                OnPropertyChanged("BugDescriptionMask");
            }
        }

        internal string FormattedBugDescriptionMask
        {
            get
            {
                // Null or empty masks give string.Empty rather than a format string.
                if (string.IsNullOrEmpty(this.BugDescriptionMask))
                {
                    return string.Empty;
                }

                // Swaps the named placeholder for index 0; the default "{Description}" becomes
                // "{0}", so formatting it with "Timeout" yields "Timeout". Other braces pass
                // through unchanged.
                return BugDescriptionMask.Replace("{Description}", "{0}");
            }
        }

        internal string FormattedBugTitleMask
        {
            get
            {
                // An unset mask gives string.Empty, the same as the description mask.
                if (string.IsNullOrEmpty(this.BugTitleMask))
                {
                    return string.Empty;
                }

                // The step name becomes index 0 and the test name index 1. The default mask
                // becomes "{0} step on {1} test failed.", so formatting with "Login" and "Smoke"
                // gives "Login step on Smoke test failed."
                return BugTitleMask.Replace("{Step name}", "{0}").Replace("{Test name}", "{1}");
            }
        }

        /// <summary>
        /// Gets or sets selected browser option. 
        /// </summary>
        [DataMember]
        public PersistableBrowserOptions SelectedBrowserOption
        {
            // Stored by reference. CopyFrom and the per-user file methods move this object between
            // instances.
            get => selectedBrowserOption;
            set
            {
                if (selectedBrowserOption != value)
                {
                    selectedBrowserOption = value;
                    OnPropertyChanged("SelectedBrowserOption");
                }
            }
        }

        #endregion 

        #region Public Methods

        /// <summary>
        /// Serializes the specified settings to string.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        internal static string SerializeToString(UserSettings settings)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Loader.LoadedTypes supplies the extra known types, so types from loaded
                    // assemblies that appear inside the settings can be written.
                    DataContractSerializer serializer = new DataContractSerializer(typeof(UserSettings), Loader.LoadedTypes);

                    // Force to serialize no edits
                    serializer.WriteObject(ms, settings);
                    
                    // The stream must be rewound after WriteObject, or ReadToEnd would start at
                    // the end and return an empty string.
                    ms.Position = 0;
                    using (StreamReader reader = new StreamReader(ms))
                    {
                        return reader.ReadToEnd();
                    }
                } // using this
            }
            catch (Exception)
            {
                // Unexpected issue, just return empty string
            }

            // Reached only when serialization threw. Callers see the same empty string whatever
            // the failure was.
            return string.Empty;
        }


        /// <summary>
        /// Deserializes the specified settings form a string  
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        internal static UserSettings DeserializeFromString(string settings)
        {
            // A null argument makes GetBytes throw, which the catch turns into a fresh default
            // instance.
            try
            {
                // Input is encoded as UTF-8, the encoding SerializeToString writes and reads back.
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(settings)))
                {
                    XmlReader reader = XmlReader.Create(ms);
                    // UserSettingsLoader chooses the serializer by inspecting the reader, so this
                    // read path does not use the Loader.LoadedTypes serializer that
                    // SerializeToString uses.
                    DataContractSerializer serializer = UserSettingsLoader.GetSerializer(reader);
                    // ReadObject runs OnDeserializing and OnDeserialized. The `as` cast gives null
                    // for any other root type, and the next line then throws into the catch.
                    UserSettings us = serializer.ReadObject(reader) as UserSettings;
                    // The hooks and setters run during the read can set the flag, so it is cleared
                    // once the whole object is in place.
                    us.isDirty = false;
                    return us;
                }
            }
            catch (Exception)
            {
                // Unexpected issue, just return a new one
            }

            // Something was wrong, empty settings
            return new UserSettings();
        }

        #endregion 

        #region Internal/Private Methods

        /// <summary>
        /// Populates the Default Identification Options Schemes, where the Key is the Default
        /// TechnologyType.
        /// </summary>
        private void PopulateDefaultIdentificationOptionsSchemes()
        {
            // Each call replaces the whole dictionary, dropping any schemes added earlier.
            this.identificationOptionSchemes = new Dictionary<string, IdentificationOptionsScheme>();
            HtmlFindExpressionGenerator htmlGenerator = new HtmlFindExpressionGenerator();
            ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.XamlFindExpressionGenerator xamlGenerator =
                new ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.XamlFindExpressionGenerator();

            // Keys come from the enum member names, "Html" and "Silverlight". OnDeserialized
            // relies on the "Html" key when it decides whether to migrate a legacy "Default"
            // scheme.
            this.identificationOptionSchemes.Add(Common.TechnologyType.Html.ToString(), htmlGenerator.Scheme);
            this.identificationOptionSchemes.Add(Common.TechnologyType.Silverlight.ToString(), xamlGenerator.Scheme);
        }

        /// <summary>
        /// Resets the project references.
        /// </summary>
        internal void ResetProjectReferences()
        {
            // The list always begins with "System" and "System.Core" as short names. Other entries
            // are added as full assembly names, only for assemblies already loaded.
            List<string> assemblies = new List<string>();

            // Adding the default assemblies
            assemblies.Add("System");
            assemblies.Add("System.Core");

            // GetAssemblies returns a snapshot. An assembly loaded after this call is not included
            // until this method runs again.
            Assembly[] currentDesignAssemblies = (AppDomain.CurrentDomain.GetAssemblies());

            // The match uses the simple name only. If two versions are loaded, FirstOrDefault
            // takes the first one listed, and its FullName, with version, culture and key token,
            // is what gets stored.
            Assembly designCore = currentDesignAssemblies.FirstOrDefault(a => "ArtOfTest.WebAii".Equals(a.GetName().Name));
            if (designCore != null)
            {
                assemblies.Add(designCore.FullName);
            }

            Assembly design = currentDesignAssemblies.FirstOrDefault(a => "ArtOfTest.WebAii.Design".Equals(a.GetName().Name));
            if (design != null)
            {
                assemblies.Add(design.FullName);
            }

            Assembly designHtml = currentDesignAssemblies.FirstOrDefault(a => "Telerik.WebAii.Controls.Html".Equals(a.GetName().Name));
            if (designHtml != null)
            {
                assemblies.Add(designHtml.FullName);
            }

            Assembly designXaml = currentDesignAssemblies.FirstOrDefault(a => "Telerik.WebAii.Controls.Xaml".Equals(a.GetName().Name));
            if (designXaml != null)
            {
                assemblies.Add(designXaml.FullName);
            }

            Assembly designXamlWpf = currentDesignAssemblies.FirstOrDefault(a => "Telerik.WebAii.Controls.Xaml.Wpf".Equals(a.GetName().Name));
            if (designXamlWpf != null)
            {
                assemblies.Add(designXamlWpf.FullName);
            }

            Assembly designHtmlTelerik = currentDesignAssemblies.FirstOrDefault(a => "Telerik.TestingFramework.Controls.KendoUI".Equals(a.GetName().Name));
            if (designHtmlTelerik != null)
            {
                assemblies.Add(designHtmlTelerik.FullName);
            }

            Assembly designHtmlTelerikWidgets = currentDesignAssemblies.FirstOrDefault(a => "Telerik.TestingFramework.Controls.KendoUI.Angular".Equals(a.GetName().Name));
            if (designHtmlTelerikWidgets != null)
            {
                assemblies.Add(designHtmlTelerikWidgets.FullName);
            }

            Assembly designSynoNiaBlazor = currentDesignAssemblies.FirstOrDefault(a => "Telerik.TestingFramework.Controls.SynoNia.Blazor".Equals(a.GetName().Name));
            if (designSynoNiaBlazor != null)
            {
                assemblies.Add(designSynoNiaBlazor.FullName);
            }

            Assembly designCommonTranslators = currentDesignAssemblies.FirstOrDefault(a => "Telerik.TestStudio.Translators.Common".Equals(a.GetName().Name));
            if (designCommonTranslators != null)
            {
                assemblies.Add(designCommonTranslators.FullName);
            }

            // Now we are ready to set the project references.
            this.ProjectReferences = new AssemblyReferenceCollection(assemblies);
        }

        /// <summary>
        /// Raises the deserializingUserSettings event. Begin the startup initialization
        /// that needs to occur just prior to serializing an instance of <see cref="UserSettings"/> 
        /// from its serialized state on disk.
        /// </summary>
        /// <param name="sc">The sc.</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            // The data contract serializer creates the object without running constructors or
            // field initializers. This hook therefore provides the collections before any member
            // is read. Members absent from the data keep CLR defaults such as 0, false and null,
            // not the initializer values declared with the fields.
            this.urlHistory = new List<Uri>();
            // Assigning through the property attaches the change handler. The list that was read
            // replaces this empty collection through the private setter.
            this.ProjectReferences = new AssemblyReferenceCollection();
            // This and InDevelopmentFiles go through their setters so the CollectionChanged
            // handlers are attached before the loaded values arrive.
            this.ExcludedFiles = new ObservableCollection<string>();
            this.InDevelopmentFiles = new ObservableCollection<string>();
            this.disabledTranslators = new List<string>();

            // Seeds the Html and Silverlight schemes. If the data holds an IdentificationSchemes
            // member, its dictionary replaces these entries completely.
            PopulateDefaultIdentificationOptionsSchemes();
        }

        /// <summary>
        /// Raises the deserializedUserSettings event. Called immediately after deserialization (synchronous).
        /// </summary>
        /// <param name="sc">The sc.</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            // Older data keyed the HTML scheme as "Default". When that key is present and no
            // "Html" key is, the scheme moves to
            // IdentificationOptionsScheme.DefaultIdentificationSchemeName, is marked as Html, and
            // the old key is removed.
            if (this.identificationOptionSchemes.ContainsKey("Default") && !this.identificationOptionSchemes.ContainsKey("Html"))
            {
                this.identificationOptionSchemes.Add(IdentificationOptionsScheme.DefaultIdentificationSchemeName, this.identificationOptionSchemes["Default"]);
                // The scheme object is the one just re-keyed, so setting TechnologyType here also
                // updates the value held under the new key.
                this.identificationOptionSchemes[IdentificationOptionsScheme.DefaultIdentificationSchemeName].TechnologyType = Common.TechnologyType.Html;
                this.identificationOptionSchemes.Remove("Default");
            }

            // Keeps the selected name in line with the re-keyed dictionary, so the lookup below
            // still finds the migrated scheme.
            if (this.selectedIdentificationScheme == "Default")
            {
                this.selectedIdentificationScheme = IdentificationOptionsScheme.DefaultIdentificationSchemeName;
            }

            // Loading settings has a global side effect: the selected scheme becomes
            // ElementsGenerator's current scheme. An unknown name leaves the generator as it was.
            if (this.identificationOptionSchemes.ContainsKey(this.selectedIdentificationScheme))
            {
                ElementsGenerator.SetCurrentScheme(this.identificationOptionSchemes[this.selectedIdentificationScheme]);
            }

            if (this.identificationOptionSchemes != null)
            {
                foreach (var scheme in this.identificationOptionSchemes)
                {
                    foreach (var tag in scheme.Value.IdentificationsPerTag.Keys)
                    {
                        // Any tag with an empty identification list gets the HTML generator's
                        // default list. This happens in every scheme, including the Silverlight
                        // one.
                        if (scheme.Value.IdentificationsPerTag[tag].Count == 0)
                        {
                            scheme.Value.IdentificationsPerTag[tag] = new HtmlFindExpressionGenerator().GetDefaultList();
                        }
                    }
                }
            }
            
            
            // Provider state is touched only when saved provider settings exist. With a null or
            // empty dictionary, the loaded providers keep whatever state they already had.
            if (this.bugTrackerPersistableSettings != null && this.bugTrackerPersistableSettings.Any())
            {
                foreach (var bt in BugTrackersFactory.Current.LoadedProviders)
                {
                    // Each provider is reset before settings are applied, so a provider without a
                    // saved entry ends up at its reset state instead of keeping older values.
                    bt.ResetSettings();
                    
                    if (this.bugTrackerPersistableSettings.ContainsKey(bt.Name))
                    {
                        bt.ApplyPersistableSettings(this.bugTrackerPersistableSettings[bt.Name]);
                    }
                }

                // After settings are applied, each wrapper's ShouldSubmit is set by whether its
                // Name appears in activeBugTrackers.
                foreach (BugTrackerWrapper bw in BugTrackersFactory.Current.ProviderCollection)
                {
                    bw.ShouldSubmit = this.activeBugTrackers.Contains(bw.Name);
                }
            }
        }

        /// <summary>
        /// Retrieves the name of the filename used for persisting user settings
        /// </summary>
        /// <returns></returns>
        private string GetExistingPerUserSettingsFilename()
        {
            try
            {
                // The folder sits under the roaming application data folder and is named by the
                // static ArtOfTestFolderName.
                string baseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ArtOfTestFolderName);

                // Creating the folder here lets the returned path be used for writing right away.
                // A failure to create it is caught below and returns null.
                if (!Directory.Exists(baseFolder))
                {
                    Directory.CreateDirectory(baseFolder);
                }

                string xmlFile = Path.Combine(baseFolder, UserSettingXmlFilename);
                string jsonFile = Path.Combine(baseFolder, UserSettingJsonFilename);

                // The JSON file wins when it exists. Otherwise the XML path is returned whether or
                // not that file exists, and ReadPerUserSettings handles any IOException that
                // follows.
                if (File.Exists(jsonFile))
                {
                    return jsonFile;
                }
                else
                {
                    // This path is only a fallback for reading.
                    return xmlFile;
                }
            }
            catch (Exception)
            {
                // Unable to determine path
                return null;
            }
        }

        /// <summary>
        /// Retrieves the name of the filename used for persisting user settings
        /// </summary>
        /// <returns></returns>
        private string GetPerUserSettingsJsonFilename()
        {
            try
            {
                string baseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ArtOfTestFolderName);

                if (!Directory.Exists(baseFolder))
                {
                    Directory.CreateDirectory(baseFolder);
                }

                // Returns the JSON path even when the file does not exist yet, because this helper
                // serves the writer.
                return Path.Combine(baseFolder, UserSettingJsonFilename);
            }
            catch (Exception)
            {
                // Unable to determine path
                return null;
            }
        }

        /// <summary>
        /// Writes UserSettings that are persisted in the local machine, which should only
        /// contain properties and/or settings that are independent of the project.
        /// </summary>
        internal void WritePerUserSettings()
        {
            // Runs before the path check, so it happens even when the settings file cannot be
            // located.
            Telerik.Licensing.LicenseManager.SaveBuildNotificationSettings();

            //Generate the file, we have to write the local settings
            string jsonFile = GetPerUserSettingsJsonFilename();
            // When no path can be determined, nothing is written and no error is reported.
            if (string.IsNullOrEmpty(jsonFile))
            {
                return;
            }

            // The set of values copied here must match the set restored in ReadPerUserSettings,
            // one for one. A new per-user setting has to be added in both places.
            PerUserSettings perUserSettings = new PerUserSettings();
            // The live list is handed over by reference rather than copied.
            perUserSettings.UrlHistory = this.UrlHistory;
            perUserSettings.MenuHoldTime = this.MenuHoldTime;
            // Goes through the getter, so a stored 0 is written as 60000.
            perUserSettings.SilverlightConnectTimeout = this.SilverlightConnectTimeout;
            perUserSettings.HighlightBorderColor = this.HighlightBorderColor;
            perUserSettings.HighlightBorderSize = this.HighlightBorderSize;
            perUserSettings.SkipSavePrompt = this.SkipSavePrompt;
            perUserSettings.SkipUploadScheduledJobToStoragePromptPerProject = this.SkipUploadScheduledJobToStoragePromptPerProject;
            perUserSettings.HideFindExpWelcome = this.HideFindExpressionWelcome;
            perUserSettings.ShouldDeleteElement = this.ShouldDeleteElement;
            perUserSettings.SkipDeleteElementPrompt = this.SkipDeleteElementPrompt;
            perUserSettings.SkipFindExpressionSetDataDrivenWarning = this.SkipFindExpressionSetDataDrivenWarning;
            perUserSettings.SkipTPAuthDialog = this.TpSkipAuthDialog;
            perUserSettings.UseWindowsAuthentication = this.TpUseWindowsAuth;
            perUserSettings.UserName = this.TpUserName;
            // The plain TpPassword is handed to the file DTO, together with the Qc and Tfs
            // passwords further down.
            perUserSettings.Password = this.TpPassword;
            perUserSettings.ShowLoadFeatureTour = this.ShowLoadFeatureTour;
            perUserSettings.StopShowingHandlerViewTips = this.StopShowingHandlerViewTips;
            perUserSettings.StopShowingLoadConditionsViewTips = this.StopShowingLoadConditionsViewTips;
            perUserSettings.StopShowingLoadResultsViewTips = this.StopShowingLoadResultsViewTips;
            perUserSettings.StopShowingLoadUserGroupsViewTips = this.StopShowingLoadUserGroupsViewTips;
            perUserSettings.StopShowingLoadRunViewTips = this.StopShowingLoadRunViewTips;
            perUserSettings.QcPassword = this.QcPassword;
            perUserSettings.QcUserName = this.QcUserName;
            perUserSettings.QcSkipAuthDialog = this.QcSkipAuthDialog;
            perUserSettings.TfsPassword = this.TfsPassword;
            perUserSettings.TfsUserName = this.TfsUserName;
            perUserSettings.TfsSkipAuthDialog = this.TfsSkipAuthDialog;
            perUserSettings.TfsDomain = this.TfsDomain;
            perUserSettings.SelectedBrowserOption = this.SelectedBrowserOption;
            perUserSettings.TrackActiveFile = this.TrackActiveFile;
            perUserSettings.PreserveProjectState = this.PreserveProjectState;

            FileHandler<PerUserSettings> fileHandler = new FileHandler<PerUserSettings>();
            // FileHandler serializes the DTO to the JSON path. Any failure here propagates,
            // because this method has no catch.
            fileHandler.SaveToDisk(jsonFile, perUserSettings);
        }

        /// <summary>
        /// Reads settings found in the local machine PerUserSettings.
        /// </summary>
        internal void ReadPerUserSettings()
        {
            string filePerUserSettingsFile = GetExistingPerUserSettingsFilename();

            // When no path is available, only urlHistory is reset. Every other per-user value
            // keeps what it held before.
            if (string.IsNullOrEmpty(filePerUserSettingsFile))
            {
                urlHistory = new List<Uri>();
                return;
            }

            try
            {

                FileHandler<PerUserSettings> fileHandler = new FileHandler<PerUserSettings>();
                // Reads whichever file GetExistingPerUserSettingsFilename picked, JSON or the
                // older XML.
                var perUserSettings = fileHandler.LoadFromDisk(filePerUserSettingsFile, true);

                // A null result changes nothing, so the current values stay.
                if (perUserSettings != null)
                {
                    // Most fields are written directly, without notifications. The passwords, the
                    // load tour and tip flags, TfsDomain, TrackActiveFile and PreserveProjectState
                    // go through their setters. Because TrackActiveFile always notifies, a
                    // successful read leaves the object dirty.
                    this.urlHistory = perUserSettings.UrlHistory;
                    this.menuHoldTime = perUserSettings.MenuHoldTime;
                    this.silverlightConnectTimeout = perUserSettings.SilverlightConnectTimeout;
                    this.highlightBorderColor = perUserSettings.HighlightBorderColor;
                    this.highlightBorderSize = perUserSettings.HighlightBorderSize;
                    this.skipSavePrompt = perUserSettings.SkipSavePrompt;
                    // Files written before the per-project prompt dictionary existed give null
                    // here. An empty dictionary is used instead, so callers never have to check.
                    this.skipUploadScheduledJobToStoragePromptPerProject = perUserSettings.SkipUploadScheduledJobToStoragePromptPerProject ?? new Dictionary<Guid, bool>();
                    this.hideFindExpWelcome = perUserSettings.HideFindExpWelcome;
                    this.shouldDeleteElement = perUserSettings.ShouldDeleteElement;
                    this.skipDeleteElementPrompt = perUserSettings.SkipDeleteElementPrompt;
                    this.skipFindExpressionSetDataDrivenWarning = perUserSettings.SkipFindExpressionSetDataDrivenWarning;
                    this.tpSkipAuthDialog = perUserSettings.SkipTPAuthDialog;
                    this.tpUserName = perUserSettings.UserName;
                    this.TpPassword = perUserSettings.Password;
                    this.tpUseWindowsAuth = perUserSettings.UseWindowsAuthentication;
                    this.ShowLoadFeatureTour = perUserSettings.ShowLoadFeatureTour;
                    this.StopShowingHandlerViewTips = perUserSettings.StopShowingHandlerViewTips;
                    this.StopShowingLoadConditionsViewTips = perUserSettings.StopShowingLoadConditionsViewTips;
                    this.StopShowingLoadResultsViewTips = perUserSettings.StopShowingLoadResultsViewTips;
                    this.StopShowingLoadUserGroupsViewTips = perUserSettings.StopShowingLoadUserGroupsViewTips;
                    this.StopShowingLoadRunViewTips = perUserSettings.StopShowingLoadRunViewTips;
                    this.qcSkipAuthDialog = perUserSettings.QcSkipAuthDialog;
                    this.qcUserName = perUserSettings.QcUserName;
                    this.QcPassword = perUserSettings.QcPassword;
                    this.tfsSkipAuthDialog = perUserSettings.TfsSkipAuthDialog;
                    this.tfsUserName = perUserSettings.TfsUserName;
                    this.TfsPassword = perUserSettings.TfsPassword;
                    this.TfsDomain = perUserSettings.TfsDomain;
                    this.selectedBrowserOption = perUserSettings.SelectedBrowserOption;
                    this.TrackActiveFile = perUserSettings.TrackActiveFile;
                    this.PreserveProjectState = perUserSettings.PreserveProjectState;

                }
            }
            catch (IOException)
            {
                // Only IOException and XmlPersistenceException are absorbed. Any other exception
                // leaves this method. In both handled cases urlHistory is made non-null.
                if (urlHistory == null)
                {
                    urlHistory = new List<Uri>();
                }
            }
            catch (XmlPersistenceException)
            {
                if (urlHistory == null)
                {
                    urlHistory = new List<Uri>();
                }
            }
        }

        /// <summary>
        /// Initializes the new properties default values.
        /// </summary>
        /// <param name="upgradingFrom">The upgrading from version</param>
        public void InitNewPropertiesDefaultValuesV2(Version upgradingFrom)
        {
            // Uses System.Version ordering, so a project saved with 2010.2 runs every block below.
            // One saved with 2012.1.700 sets only the Silverlight and jQuery flags. One saved with
            // 2012.2.0 sets only the jQuery flag.
            if (upgradingFrom < new Version(2010, 3))
            {
                // initialize version 1 properties
                if (this.projectNamespace == null)
                {
                    this.projectNamespace = string.Empty;
                }
            }

            // Version 2 properties
            if (upgradingFrom < new Version(2010, 3))
            {
                // These defaults are written straight to fields, so upgrading raises no
                // notifications and does not mark the object dirty.
                this.menuHoldTime = 1d;
                this.storyboardCaptureEnabled = true;

                if (string.IsNullOrEmpty(this.recorderBaseUrl))
                {
                    this.recorderBaseUrl = System.String.Empty;
                }
                
                this.simulateRealClickByDefault = false;
                this.simulateRealTypingByDefault = false;
                this.defaultDropDownSelection = SelectDropDownType.ByValue;

                // Projects from before 2010.3 that have no id get a new random Guid here.
                if (this.projectGuid == Guid.Empty)
                {
                    this.projectGuid = Guid.NewGuid();
                }
            }
            // Projects older than 2012.1.720 keep the legacy Silverlight find logic on, which
            // preserves how they located elements before.
            if (upgradingFrom < new Version(2012, 1, 720))
            {
                this.useLegacySilverlightFindLogic = true;
            }

            if (upgradingFrom < new Version(2012, 2, 1001))
            {
                this.recordjQueryInDescriptorsIfPossible = true;
            }
        }

        /// <summary>
        /// Creates a cloned of an instance of UserSettings.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Starts from a fully constructed default, including the current AppDomain's project
            // references, and lets CopyFrom overwrite it. Event subscribers of the source are not
            // carried over.
            UserSettings us = new UserSettings();
            us.CopyFrom(this);
            return us;
        }

        /// <summary>
        /// Gets or sets a boolean whether Http requests should use the system defined proxy by default or not.
        /// </summary>
        [DataMember(Name="UseHttpProxy")]
        public bool UseHttpProxy
        {
            // Copied by CopyFrom and read by LoadFrom. It is not part of the per-user file.
            get
            {
                return this.useHttpProxy;
            }
            set
            {
                if (this.useHttpProxy != value)
                {
                    this.useHttpProxy = value;
                    OnPropertyChanged("UseHttpProxy");
                }
            }
        }

        /// <summary>
        /// Gets or sets RecordjQueryInDescriptorsIfPossible.
        /// </summary>
        [DataMember(Name = "RecordjQueryInDescriptorsIfPossible")]
        public bool RecordjQueryInDescriptorsIfPossible
        {
            get
            {
                return recordjQueryInDescriptorsIfPossible;
            }
            set
            {
                if (this.recordjQueryInDescriptorsIfPossible != value)
                {
                    this.recordjQueryInDescriptorsIfPossible = value;
                    OnPropertyChanged("RecordjQueryInDescriptorsIfPossible");
                }
            }
        }
       
       
       /// <summary>
        /// Gets or sets a boolean whether to delete the element actions or not.
        /// </summary>
        [DataMember(Name="ShouldDeleteElement")]
        public bool ShouldDeleteElement
        {
            get
            {
                return this.shouldDeleteElement;
            }
            set
            {
                if (this.shouldDeleteElement != value)
                {
                    this.shouldDeleteElement = value;
                    OnPropertyChanged("ShouldDeleteElement");
                }
            }
        }


        /// <summary>
        /// Gets or sets a boolean whether to skip the prompt when user tries to delete an element.
        /// </summary>
        [DataMember(Name = "SkipDeleteElementPrompt")]
        public bool SkipDeleteElementPrompt
        {
            get
            {
                return this.skipDeleteElementPrompt;
            }
            set
            {
                if (this.skipDeleteElementPrompt != value)
                {
                    this.skipDeleteElementPrompt = value;
                    OnPropertyChanged("SkipDeleteElementPrompt");
                }
            }
        }


        /// <summary>
        /// Gets or sets a boolean whether to hide the welcome screen when beginning to record the element.
        /// </summary>
        [DataMember(Name="HideFindExpressionWelcome")]
        public bool HideFindExpressionWelcome
        {
            get
            {
                return this.hideFindExpWelcome;
            }
            set
            {
                if (this.hideFindExpWelcome != value)
                {
                    this.hideFindExpWelcome = value;
                    OnPropertyChanged("HideFindExpressionWelcome");
                }
            }
        }

        /// <summary>
        /// Gets or sets the hold time in seconds the mouse is placed over a Html
        /// menu so recording or highlighting the element would occur.
        /// </summary>
        [DataMember(Name = "MenuHoldTime")]
        public double MenuHoldTime
        {
            get
            {
                return menuHoldTime;
            }
            set
            {
                if (menuHoldTime != value)
                {
                    menuHoldTime = value;
                    OnPropertyChanged("MenuHoldTime");
                }
            }
        }


        /// <summary>
        /// Gets or sets SilverlightConnectTimeout.
        /// </summary>
        /// <remarks>
        /// Note: To Be Used for backwards compatible convertion and softCodeV2 purposes
        /// </remarks>
        [DataMember(Name = "SilverlightConnectTimeout")]
        public int SilverlightConnectTimeout
        {
            get
            {
                // A stored 0 is read as 60000 and written back into the field without a
                // notification. That covers data contract reads, which bypass the initializer, and
                // an explicit assignment of 0.
                if (this.silverlightConnectTimeout == 0)
                {
                    this.silverlightConnectTimeout = 60000;
                }

                return this.silverlightConnectTimeout;
            }
            set
            {
                if (this.silverlightConnectTimeout != value)
                {
                    this.silverlightConnectTimeout = value;
                    OnPropertyChanged("SilverlightConnectTimeout");
                }
            }
        }


        /// <summary>
        /// Gets or sets whether options optimization is turned off.
        /// </summary>
        [DataMember(Name = "SkipTranslatorsOptimization")]
        public bool SkipTranslatorsOptimization
        {
            get
            {
                return skipTranslatorsOptimization;
            }
            set
            {
                if (skipTranslatorsOptimization != value)
                {
                    skipTranslatorsOptimization = value;
                    OnPropertyChanged("SkipTranslatorsOptimization");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the unit test base class.
        /// </summary>
        /// <value>The base class name.</value>
        [DataMember(Name = "BaseClassName")]
        public string BaseClassName
        {
            // The default is "BaseWebAiiTest". Values compare ordinally, so a change in case alone
            // raises a change.
            get
            {
                return this.baseClassName;
            }
            set
            {
                if (!string.Equals(this.baseClassName, value, StringComparison.Ordinal))
                {
                    this.baseClassName = value;
                    OnPropertyChanged("BaseClassName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the uri compare mode used while recording.
        /// </summary>
        /// <value>The URI record mode.</value>
        [DataMember(Name = "UrlRecordMode")]
        public PageUriCompareMode UrlRecordMode
        {
            // The default is PageUriCompareMode.FullPathAndQuery. The legacy constructor copies it
            // from UrlRecordMode, and LoadFrom reads it from the "UrlRecordMode" key.
            get
            {
                return this.uriRecordMode;
            }
            set
            {
                if (this.uriRecordMode != value)
                {
                    this.uriRecordMode = value;
                    OnPropertyChanged("UrlRecordMode");
                }
            }
        }

        /// <summary>
        /// Gets or sets an int that represent a color for the border rectagle that highlights elements during recording.
        /// </summary>
        /// <value>The highlight border color.</value>
        [DataMember(Name = "HighlightBorderColor")]
        public int HighlightBorderColor
        {
            // Stored as a packed ARGB integer. The default Color.Red.ToArgb() is -65536, which is
            // 0xFFFF0000.
            get
            {
                return this.highlightBorderColor;
            }
            set
            {
                if (this.highlightBorderColor != value)
                {
                    this.highlightBorderColor = value;
                    OnPropertyChanged("HighlightBorderColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets an int that represent the size of the border rectagle that highlights elements during recording.
        /// </summary>
        /// <value>The highlight border size.</value>
        [DataMember(Name = "HighlightBorderSize")]
        public int HighlightBorderSize
        {
            get
            {
                return this.highlightBorderSize;
            }
            set
            {
                if (this.highlightBorderSize != value)
                {
                    this.highlightBorderSize = value;
                    OnPropertyChanged("HighlightBorderSize");
                }
            }
        }
        /// <summary>
        /// Gets or sets the type of elements to be generated when recording.
        /// </summary>
        [DataMember(Name = "CodeGenerationElementIdentificationType")]
        public GeneratedElementIdentificationType GeneratedElementIdentificationType
        {
            get
            {
                return this.generatedElementIdentificationType;
            }
            set
            {
                if (this.generatedElementIdentificationType != value)
                {
                    this.generatedElementIdentificationType = value;
                    OnPropertyChanged("GeneratedElementIdentificationType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the url history collection.
        /// </summary>
        /// <value>The _URL history collection.</value>
        [DataMember(Name = "UrlHistory", IsRequired = false, EmitDefaultValue = false)]
        public List<System.Uri> UrlHistory
        {
            // EmitDefaultValue=false leaves a null list out of the serialized data.
            // OnDeserializing then leaves an empty list in its place.
            get
            {
                return this.urlHistory;
            }
            set
            {
                // Keeps the caller's list instance. Later edits made through that reference raise
                // no notification.
                this.urlHistory = value;
                OnPropertyChanged("UrlHistory");
            }
        }

        /// <summary>
        /// Gets or sets the AbsoluteDragDrop which represents how the drag drop action should be generated.
        /// </summary>
        [DataMember(Name = "AbsoluteDragDropRecording")]
        public bool AbsoluteDragDrop
        {
            get
            {
                return this.absoluteDragDrop;
            }
            set
            {
                if (this.absoluteDragDrop != value)
                {
                    this.absoluteDragDrop = value;
                    this.OnPropertyChanged("AbsoluteDragDrop");
                }
            }
        }
        /// <summary>
        /// Gets or sets the image scale percentage.
        /// </summary>
        [DataMember(Name = "ImageScalePercentage")]
        public int ImageScalePercentage
        {
            // The default is 75. The legacy constructor copies it from older settings data.
            get
            {
                return this.imageScalePercentage;
            }
            set
            {
                if (this.imageScalePercentage != value)
                {
                    this.imageScalePercentage = value;
                    this.OnPropertyChanged("ImageScalePercentage");
                }
            }
        }

        /// <summary>
        /// Gets or sets the currently selected identification scheme.
        /// </summary>
        [DataMember(Name = "SelectedIdentificaitonScheme")]
        public string SelectedIdentificationScheme
        {
            // The data member name is the stored element name, spelled exactly as written.
            // Changing it would stop existing files from restoring the selection.
            get
            {
                return this.selectedIdentificationScheme;
            }
            set
            {
                if (!string.Equals(this.selectedIdentificationScheme, value, StringComparison.Ordinal))
                {
                    this.selectedIdentificationScheme = value;
                    this.OnPropertyChanged("SelectedIdentificationScheme");
                }
            }
        }

        /// <summary>
        /// Gets or sets the identification option schemes.
        /// </summary>
        [DataMember(Name = "IdentificationSchemes")]
        [XmlPersisted]
        public Dictionary<string, IdentificationOptionsScheme> IdentificationOptionSchemes
        {
            // Setting this replaces the whole dictionary by reference. OnDeserialized and CopyFrom
            // both expect it to be non-null.
            get
            {
                return this.identificationOptionSchemes;
            }
            set
            {
                this.identificationOptionSchemes = value;
                this.OnPropertyChanged("IdentificationOptionSchemes");
            }
        }

        /// <summary>
        /// Gets or sets the type of the unit test to generate when key is pressed.
        /// </summary>
        [DataMember(Name = "UnitTypeTypeGeneration")]
        public UnitTestType UnitTestTypeCodeGeneration
        {
            // The stored name "UnitTypeTypeGeneration" differs from the property name. Both the
            // name and LoadFrom's "UnitTestType" key must stay as they are for older data to load.
            get
            {
                return this.unitTestTypeGeneration;
            }
            set
            {
                if (unitTestTypeGeneration != value)
                {
                    this.unitTestTypeGeneration = value;
                    this.OnPropertyChanged("UnitTestTypeCodeGeneration");
                }
            }
        }

        /// <summary>
        /// Gets or sets RecorderBaseUrl.
        /// </summary>
        [DataMember(Name = "RecorderBaseUrl")]
        public string RecorderBaseUrl
        {
            // InitNewPropertiesDefaultValuesV2 turns a null value into string.Empty for older
            // projects.
            get
            {
                return this.recorderBaseUrl;
            }
            set
            {
                if (this.recorderBaseUrl != value)
                {
                    this.recorderBaseUrl = value;
                    this.OnPropertyChanged("RecorderBaseUrl");
                }
            }
        }

        /// <summary>
        /// Gets or sets IsStoryBoardCapturingEnabled.
        /// </summary>
        [DataMember(Name = "IsStoryBoardCapturingEnabled")]
        public bool IsStoryBoardCapturingEnabled
        {
            get
            {
                return this.storyboardCaptureEnabled;
            }
            set
            {
                if (this.storyboardCaptureEnabled != value)
                {
                    this.storyboardCaptureEnabled = value;
                    this.OnPropertyChanged("IsStoryBoardCapturingEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets IsElementImageCapturingEnabled.
        /// </summary>
        [DataMember(Name = "IsElementImageCapturingEnabled")]
        public bool IsElementImageCapturingEnabled
        {
            get
            {
                return this.elementImageCapturingEnabled;
            }
            set
            {
                if (this.elementImageCapturingEnabled != value)
                {
                    this.elementImageCapturingEnabled = value;
                    this.OnPropertyChanged("IsElementImageCapturingEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets UseScreenshotCache.
        /// </summary>
        [DataMember(Name = "UseScreenshotCache")]
        public bool UseScreenshotCache
        {
            get
            {
                return this.useScreenshotCache;
            }
            set
            {
                if (this.useScreenshotCache != value)
                {
                    this.useScreenshotCache = value;
                    this.OnPropertyChanged("UseScreenshotCache");
                }
            }
        }

        /// <summary>
        /// Gets or sets EnableImageSearch.
        /// </summary>
        [DataMember(Name = "EnableImageSearch")]
        public bool EnableImageSearch
        {
            get
            {
                return this.enableImageSearch;
            }
            set
            {
                if (this.enableImageSearch != value)
                {
                    this.enableImageSearch = value;
                    this.OnPropertyChanged("EnableImageSearch");
                }
            }
        }

        /// <summary>
        /// Gets or sets ScrollOnImageSearch.
        /// </summary>
        [DataMember(Name = "ScrollOnImageSearch")]
        public bool ScrollOnImageSearch
        {
            get
            {
                return this.scrollOnImageSearch;
            }
            set
            {
                if (this.scrollOnImageSearch != value)
                {
                    this.scrollOnImageSearch = value;
                    this.OnPropertyChanged("ScrollOnImageSearch");
                }
            }
        }

        /// <summary>
        /// Gets or sets DisplayElementImagePreview.
        /// </summary>
        [DataMember(Name = "DisplayElementImagePreview")]
        public bool DisplayElementImagePreview
        {
            get
            {
                return this.displayElementImagePreview;
            }
            set
            {
                if (this.displayElementImagePreview != value)
                {
                    this.displayElementImagePreview = value;
                    this.OnPropertyChanged("DisplayElementImagePreview");
                }
            }
        }

        /// <summary>
        /// Gets or sets ElementImageThreshold.
        /// </summary>
        [DataMember(Name = "ElementImageThreshold")]
        public int ElementImageThreshold
        {
            // The default is 90. LoadFrom reads the stored value unconditionally, so an old file
            // replaces the default with whatever the store returns.
            get
            {
                return this.elementImageThreshold;
            }
            set
            {
                if (this.elementImageThreshold != value)
                {
                    this.elementImageThreshold = value;
                    this.OnPropertyChanged("ElementImageThreshold");
                }
            }
        }

        /// <summary>
        /// Gets or sets ElementImageSearchTimeout.
        /// </summary>
        [DataMember(Name = "ElementImageSearchTimeout")]
        public int ElementImageSearchTimeout
        {
            get
            {
                return this.elementImageSearchTimeout;
            }
            set
            {
                if (this.elementImageSearchTimeout != value)
                {
                    this.elementImageSearchTimeout = value;
                    this.OnPropertyChanged("ElementImageSearchTimeout");
                }
            }
        }

        /// <summary>
        /// Gets or sets SearchByImageFirst.
        /// </summary>
        [DataMember(Name = "SearchByImageFirst")]
        public bool SearchByImageFirst
        {
            get
            {
                return this.searchByImageFirst;
            }

            set
            {
                if (this.searchByImageFirst != value)
                {
                    this.searchByImageFirst = value;
                    this.OnPropertyChanged("SearchByImageFirst");
                }
            }
        }

        /// <summary>
        /// Gets or sets ElementImageSearchDelay.
        /// </summary>
        [DataMember(Name = "ElementImageSearchDelay")]
        public int ElementImageSearchDelay
        {
            get
            {
                return this.elementImageSearchDelay;
            }
            set
            {
                if (this.elementImageSearchDelay != value)
                {
                    this.elementImageSearchDelay = value;
                    this.OnPropertyChanged("ElementImageSearchDelay");
                }
            }
        }

        /// <summary>
        /// Gets or sets SimulateRealClickByDefault.
        /// </summary>
        [DataMember(Name = "SimulateRealClickByDefault")]
        public bool SimulateRealClickByDefault
        {
            get
            {
                return this.simulateRealClickByDefault;
            }
            set
            {
                if (this.simulateRealClickByDefault != value)
                {
                    this.simulateRealClickByDefault = value;
                    this.OnPropertyChanged("SimulateRealClickByDefault");
                }
            }
        }

        /// <summary>
        /// Gets or sets SimulateRealTypingByDefault.
        /// </summary>
        [DataMember(Name = "SimulateRealTypingByDefault")]
        public bool SimulateRealTypingByDefault
        {
            get
            {
                return this.simulateRealTypingByDefault;
            }
            set
            {
                if (this.simulateRealTypingByDefault != value)
                {
                    this.simulateRealTypingByDefault = value;
                    this.OnPropertyChanged("SimulateRealTypingByDefault");
                }
            }
        }

        /// <summary>
        /// Gets or sets SimulateRealSilverlightUserByDefault.
        /// </summary>
        [DataMember(Name = "SimulateRealSilverlightUserByDefault", IsRequired = false)]
        public bool SimulateRealSilverlightUserByDefault
        {
            get
            {
                return this.simulateRealSilverlightUserByDefault;
            }
            set
            {
                if (this.simulateRealSilverlightUserByDefault != value)
                {
                    this.simulateRealSilverlightUserByDefault = value;
                    this.OnPropertyChanged("SimulateRealSilverlightUserByDefault");
                }
            }
        }
        /// <summary>
        /// Gets or sets the DefaultDropDownSelection.
        /// </summary>
        [DataMember(Name = "DefaultDropDownSelection")]
        public SelectDropDownType DefaultDropDownSelection
        {
            get
            {
                return this.defaultDropDownSelection;
            }
            set
            {
                if (this.defaultDropDownSelection != value)
                {
                    this.defaultDropDownSelection = value;
                    this.OnPropertyChanged("DefaultDropDownSelection");
                }
            }
        }
        /// <summary>
        /// Gets or sets QuickExecutionElementWaitTimeout.
        /// </summary>
        [DataMember(Name = "QuickExecutionElementWaitTimeout", IsRequired = false)]
        public int QuickExecutionElementWaitTimeout
        {
            get
            {
                return this.quickExecutionElementWaitTimeout;
            }
            set
            {
                if (this.quickExecutionElementWaitTimeout != value)
                {
                    this.quickExecutionElementWaitTimeout = value;
                    this.OnPropertyChanged("QuickExecutionElementWaitTimeout");
                }
            }
        }

        /// <summary>
        /// Gets or sets QuickExecutionClientReadyTimeout.
        /// </summary>
        [DataMember(Name = "QuickExecutionClientReadyTimeout", IsRequired = false)]
        public int QuickExecutionClientReadyTimeout
        {
            get
            {
                return this.quickExecutionClientReadyTimeout;
            }
            set
            {
                if (this.quickExecutionClientReadyTimeout != value)
                {
                    this.quickExecutionClientReadyTimeout = value;
                    this.OnPropertyChanged("QuickExecutionClientReadyTimeout");
                }
            }
        }

        /// <summary>
        /// Gets or sets the qualitycenter server URL.
        /// </summary>
        /// <value>The qualitycenter server url.</value>
        [DataMember(Name = "QcServerUrl", IsRequired = false)]
        public string QcServerUrl
        {
            get
            {
                return this.qcServerUrl;
            }

            set
            {
                if (this.qcServerUrl != value)
                {
                    this.qcServerUrl = value;
                    this.OnPropertyChanged("QcServerUrl");
                }
            }
        }

        #endregion

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="name">The name.</param>
        protected void OnPropertyChanged(string name)
        {
            // The flag is set before handlers run, so a handler that reads IsDirty already sees
            // true.
            this.isDirty = true;

            // Copying the delegate to a local keeps the null check and the call working on the
            // same value, even if another thread unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }

            // Every property notification is followed by SettingsChanged, so listeners on that
            // event hear about any single change.
            OnSettingsChanged();
        }

        /// <summary>
        /// Occurs when a setting is changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Called when a setting is changed.
        /// </summary>
        internal void OnSettingsChanged()
        {
            // Also called directly at the end of CopyFrom, so one extra SettingsChanged fires
            // after a bulk copy.
            var handler = SettingsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when a a translator is enabled or disabled.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<TranslatorGroupEnabledChangedEventArgs> TranslatorGroupEnabledChanged;

        /// <summary>
        /// Called when a translator is enabled or disabled.
        /// </summary>
        internal void FireTranslatorGroupEnabledChanged(TranslatorGroupEnabledChangedEventArgs args)
        {
            // Raised only by callers of this method. Unlike OnPropertyChanged, it does not mark
            // the object dirty.
            var handler = TranslatorGroupEnabledChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Gets or sets the extension data object.
        /// </summary>
        /// <value>The extension data.</value>
        public ExtensionDataObject ExtensionData
        {
            // Implementing IExtensibleDataObject lets the data contract serializer keep members
            // this class does not define and write them out again on the next serialization.
            get
            {
                return extensionDataObject;
            }
            set
            {
                extensionDataObject = value;
            }
        }

        #region Implementation of IXmlPersistable

        /// <summary>
        /// Copies setting from another UserSettings object.
        /// </summary>
        /// <param name="toCopy">To copy.</param>
        internal void CopyFrom(UserSettings toCopy)
        {
            // Most values go through the public setters, so listeners are notified for each value
            // that differs and for the setters that always notify. The source is read mostly
            // through its fields, which skips getter logic such as the SilverlightConnectTimeout
            // fallback.
            this.HighlightBorderColor = toCopy.highlightBorderColor;
            this.HighlightBorderSize = toCopy.highlightBorderSize;
            this.GeneratedElementIdentificationType = toCopy.generatedElementIdentificationType;
            this.AbsoluteDragDrop = toCopy.absoluteDragDrop;
            this.ImageScalePercentage = toCopy.imageScalePercentage;
            // Only members assigned in this method transfer to the target. A new setting must be
            // added here to survive Clone and CopyFrom.
            this.SkipTranslatorsOptimization = toCopy.SkipTranslatorsOptimization;
            this.SelectedIdentificationScheme = toCopy.selectedIdentificationScheme;
            this.UnitTestTypeCodeGeneration = toCopy.unitTestTypeGeneration;
            this.UrlRecordMode = toCopy.uriRecordMode;
            this.BaseClassName = toCopy.baseClassName;
            this.MenuHoldTime = toCopy.menuHoldTime;
            this.IsStoryBoardCapturingEnabled = toCopy.storyboardCaptureEnabled;
            this.RecorderBaseUrl = toCopy.recorderBaseUrl;
            this.SimulateRealClickByDefault = toCopy.simulateRealClickByDefault;
            this.SimulateRealTypingByDefault = toCopy.simulateRealTypingByDefault;
            this.DefaultDropDownSelection = toCopy.defaultDropDownSelection;
            // Reads the source field, so a source holding 0 copies 0. The target's getter then
            // reports 60000.
            this.SilverlightConnectTimeout = toCopy.silverlightConnectTimeout;
            // Assigned to the field, so no change detection or notification happens. Both objects
            // share the same repository instance.
            this.sourceControlRepository = toCopy.sourceControlRepository;
            this.IsOnline = toCopy.sourceControlOnline;
            this.ProjectLanguage = toCopy.codeGenLang;
            this.ProjectVersion = toCopy.projectVersion;
            this.Namespace = toCopy.projectNamespace;
            this.AssemblyName = toCopy.projectAssemblyName;
            this.OutputFolder = toCopy.projectOutputFolder;
            this.ProjectGuid = toCopy.ProjectGuid;
            // Reading the source through its getter can assign the default service URL on the
            // source and raise that object's change events.
            this.ScheduleServerUrl = toCopy.ScheduleServerUrl;
            this.ScheduledUseTFSVersion = toCopy.ScheduledUseTFSVersion;
            this.NotificationSettings = toCopy.NotificationSettings;
            this.TeamPulseServerUrl = toCopy.TeamPulseServerUrl;
            this.TeamPulseDefaultProjectId = toCopy.TeamPulseDefaultProjectId;
            this.QcServerUrl = toCopy.QcServerUrl;
            this.QcDomain = toCopy.QcDomain;
            this.QcProject = toCopy.QcProject;
            this.QuickExecutionClientReadyTimeout = toCopy.QuickExecutionClientReadyTimeout;
            this.QuickExecutionElementWaitTimeout = toCopy.QuickExecutionElementWaitTimeout;
            this.ElementImageSearchTimeout = toCopy.ElementImageSearchTimeout;
            this.SearchByImageFirst = toCopy.SearchByImageFirst;
            this.RecordWpfWindowStateChanged = toCopy.RecordWpfWindowStateChanged;
            this.DefaultWPFApplication = toCopy.DefaultWPFApplication;
            this.BugTitleMask = toCopy.BugTitleMask;
            this.BugDescriptionMask = toCopy.BugDescriptionMask;
            this.BugAddAttachment = toCopy.BugAddAttachment;
            this.BugAutoSubmit = toCopy.BugAutoSubmit;
            this.UseLegacySilverlightFindLogic = toCopy.UseLegacySilverlightFindLogic;
            this.RecordjQueryInDescriptorsIfPossible = toCopy.RecordjQueryInDescriptorsIfPossible;
            this.IsElementImageCapturingEnabled = toCopy.IsElementImageCapturingEnabled;
            this.EnableImageSearch = toCopy.EnableImageSearch;
            this.ElementImageThreshold = toCopy.ElementImageThreshold;
            this.ElementImageSearchDelay = toCopy.ElementImageSearchDelay;
            this.ScrollOnImageSearch = toCopy.ScrollOnImageSearch;
            this.DisplayElementImagePreview = toCopy.DisplayElementImagePreview;
            this.UseScreenshotCache = toCopy.UseScreenshotCache;

            // When the source list is null, the target keeps its own list rather than taking null.
            if (toCopy.activeBugTrackers != null)
            {
                this.activeBugTrackers = new List<string>(toCopy.activeBugTrackers);
            }

            // Passing a new collection through the private setter rewires the change handler. A
            // null source becomes an empty collection.
            if (toCopy.ProjectReferences == null)
            {
                this.ProjectReferences = new AssemblyReferenceCollection();
            }
            else
            {
                this.ProjectReferences = new AssemblyReferenceCollection(toCopy.ProjectReferences);
            }

            // The ExcludedFiles and InDevelopmentFiles setters compare contents, so copying equal
            // lists raises no change.
            if (toCopy.ExcludedFiles == null)
            {
                this.ExcludedFiles = new ObservableCollection<string>();
            }
            else
            {
                this.ExcludedFiles = new ObservableCollection<string>(toCopy.ExcludedFiles);
            }

            if (toCopy.InDevelopmentFiles == null)
            {
                this.InDevelopmentFiles = new ObservableCollection<string>();
            }
            else
            {
                this.InDevelopmentFiles = new ObservableCollection<string>(toCopy.InDevelopmentFiles);
            }

            // The source list is copied, so later edits to either object's list do not affect the
            // other.
            if (toCopy.disabledTranslators == null)
            {
                disabledTranslators = new List<string>();
            }
            else
            {
                disabledTranslators = new List<string>(toCopy.disabledTranslators);
            }

            ((IXmlPersistable)this).XmlBlob = ((IXmlPersistable)toCopy).XmlBlob;

            // Reuses the source dictionary's key comparer. Keys stay the same string instances,
            // since String.Clone returns the same object. Each scheme is cloned through its own
            // Clone method.
            this.identificationOptionSchemes = new Dictionary<string, IdentificationOptionsScheme>(toCopy.identificationOptionSchemes.Comparer);
            foreach (KeyValuePair<string, IdentificationOptionsScheme> pair in toCopy.identificationOptionSchemes)
            {
                this.identificationOptionSchemes.Add(pair.Key.Clone() as string, pair.Value.Clone() as IdentificationOptionsScheme);
            }

            if (toCopy.bugTrackerPersistableSettings != null)
            {
                // The dictionary is new, but the BugTrackerPersistableSettings values inside it
                // are the same objects the source holds.
                this.bugTrackerPersistableSettings = new Dictionary<string, BugTrackerPersistableSettings>(toCopy.bugTrackerPersistableSettings);
            }

            // Only clears the flag at this point. Assignments made after this line go through
            // setters that can set it again.
            this.IsDirty = false;
            this.ShouldDeleteElement = toCopy.ShouldDeleteElement;
            this.SkipDeleteElementPrompt = toCopy.SkipDeleteElementPrompt;
            this.SkipFindExpressionSetDataDrivenWarning = toCopy.SkipFindExpressionSetDataDrivenWarning;
            this.UseHttpProxy = toCopy.UseHttpProxy;

            // The plain passwords are copied, which also gives the encrypted properties the same
            // values when serialized.
            this.TpPassword = toCopy.TpPassword;
            this.TpUserName = toCopy.TpUserName;
            this.TpSkipAuthDialog = toCopy.TpSkipAuthDialog;

            this.TpUseWindowsAuth = toCopy.TpUseWindowsAuth;

            this.QcPassword = toCopy.QcPassword;
            this.QcUserName = toCopy.QcUserName;
            this.QcSkipAuthDialog = toCopy.QcSkipAuthDialog;

            this.PromptNameOnAddElement = toCopy.PromptNameOnAddElement;
            this.ShowLoadFeatureTour = toCopy.ShowLoadFeatureTour;
            this.StopShowingHandlerViewTips = toCopy.StopShowingHandlerViewTips;
            this.StopShowingLoadConditionsViewTips = toCopy.StopShowingLoadConditionsViewTips;
            this.StopShowingLoadUserGroupsViewTips = toCopy.StopShowingLoadUserGroupsViewTips;
            this.StopShowingLoadRunViewTips = toCopy.StopShowingLoadRunViewTips;
            this.StopShowingLoadResultsViewTips = toCopy.StopShowingLoadResultsViewTips;
            this.SelectedBrowserOption = toCopy.SelectedBrowserOption;
            this.WebComponents = toCopy.WebComponents;
            this.TrackActiveFile = toCopy.TrackActiveFile;
            this.PreserveProjectState = toCopy.PreserveProjectState;
            // One extra SettingsChanged fires even when no property notification occurred during
            // the copy.
            OnSettingsChanged();
        }

        /// <summary>
        /// Gets a value representing the root node name that this class is persisted to.
        /// </summary>
        /// <value>The name of the root.</value>
        string IXmlPersistable.RootName
        {
            get
            {
                // Root node name for the XML form. LoadFrom's XPath query starting with
                // /ProjectSettings depends on it.
                return "ProjectSettings";
            }
        }

        /// <summary>
        /// Gets the current version of the object, for use in versioning (i.e. translation of XML from previous versions)
        /// </summary>
        /// <value></value>
        Version IXmlPersistable.CurrentVersion
        {
            // Taken from VersionConstants.DesignerVersion, the same value LoadFrom compares the
            // project version against.
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        /// <summary>
        /// Saves object state onto the node passed in.
        /// </summary>
        /// <param name="store">The store node to save this object on</param>
        void IXmlPersistable.SaveTo(XmlStoreNode store)
        {
            // Writing through the XML store is not supported. This class is saved only through the
            // data contract serializer or JSON, and the XML path exists for reading.
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        /// <summary>
        /// Loads object state from the node passed in.
        /// </summary>
        /// <remarks>
        /// This method does not care what type of "versions" of the data it can read.
        /// It is up to the caller to pass in the XML (data) node that is ready to be read.
        /// </remarks>
        /// <param name="store">The store node to save this object on.</param>
        void IXmlPersistable.LoadFrom(XmlStoreNode store)
        {
            // Values go straight into fields, so loading raises no notifications except those from
            // the collection properties assigned further down.
            this.baseClassName = store.GetValue<string>("BaseClassName");
            this.uriRecordMode = store.GetValue<PageUriCompareMode>("UrlRecordMode");
            this.generatedElementIdentificationType = store.GetValue<GeneratedElementIdentificationType>("GeneratedElementIdentificationType");
            this.absoluteDragDrop = store.GetValue<bool>("AbsoluteDragDrop");
            this.imageScalePercentage = store.GetValue<int>("ImageScalePercentage");
            this.selectedIdentificationScheme = store.GetValue<string>("SelectedIdentificationScheme");
            this.identificationOptionSchemes = store.GetValue<Dictionary<string, IdentificationOptionsScheme>>("IdentificationOptionSchemes");
            // The store key "UnitTestType" and others such as "IsStoryboardCapturingEnabled"
            // differ from the property names. They must match the older XML exactly.
            this.unitTestTypeGeneration = store.GetValue<UnitTestType>("UnitTestType");
            this.recorderBaseUrl = store.GetValue<string>("RecorderBaseUrl");
            this.storyboardCaptureEnabled = store.GetValue<bool>("IsStoryboardCapturingEnabled");
            this.elementImageCapturingEnabled = store.GetValue<bool>("IsElementImageCapturingEnabled");
            this.elementImageThreshold = store.GetValue<int>("ElementImageThreshold");
            this.useScreenshotCache = store.GetValue<bool>("UseScreenshotCache");
            this.simulateRealClickByDefault = store.GetValue<bool>("SimulateRealClickByDefault");
            this.simulateRealTypingByDefault = store.GetValue<bool>("SimulateRealTypingByDefault");
            this.simulateRealSilverlightUserByDefault = store.GetValue<bool>("SimulateRealSilverlightUserByDefault");
            this.defaultDropDownSelection = store.GetValue<SelectDropDownType>("DefaultDropDownSelection");
            // Old files hold the repository as a RepositoryInfo (the source-control plug-in's TFSRepositoryInfo;
            // later versions name the base TFSRepositoryInfoBase). It is read straight into the
            // field, raising no notification.
            this.sourceControlRepository = store.GetValue<RepositoryInfo>("SourceControlRepository");
            // Read right after the repository so the online flag matches the repository object it
            // describes.
            this.sourceControlOnline = store.GetValue<bool>("IsOnline");
            this.codeGenLang = store.GetValue<CodeGenerationLanguage>("ProjectLanguage");
            this.projectVersion = store.GetValue<string>("ProjectVersion");
            this.projectNamespace = store.GetValue<string>("Namespace");
            this.projectAssemblyName = store.GetValue<string>("AssemblyName");
            this.projectOutputFolder = store.GetValue<string>("OutputFolder");
            this.defaultWPFApplication = store.GetValue<string>("DefaultWPFApplication");
            this.bugAddAttachment = store.GetValue<bool>("BugAddAttachment");
            this.bugAutoSubmit = store.GetValue<bool>("BugAutoSubmit");
            this.useLegacySilverlightFindLogic = store.GetValue<bool>("UseLegacySilverlightFindLogic");
            this.recordjQueryInDescriptorsIfPossible = store.GetValue<bool>("RecordjQueryInDescriptorsIfPossible");
            this.useHttpProxy = store.GetValue<bool>("UseHttpProxy");

            // Stored references are merged into the current ProjectReferences instead of replacing
            // them.
            List<string> references = store.GetValue<List<string>>("ProjectReferences");

            if (references == null)
            {
                // When the file has no reference list, the current references, including the
                // defaults from construction, are replaced by an empty collection.
                this.ProjectReferences = new AssemblyReferenceCollection();
            }
            else
            {
                // Entries are compared by the text before the first comma. If "ArtOfTest.WebAii,
                // Version=..." is already present, a stored "ArtOfTest.WebAii, Version=older..."
                // is skipped. A stored "MyLib" is compared as "MyLib".
                references.ForEach(x =>
                    {
                        // Remove the version so we don't double-add the newer version.
                        string refName = x.Split(',')[0];
                        if (ProjectReferences.Where(y => y.Split(',')[0] == refName).FirstOrDefault() == null)
                        {
                            // Adding through the live collection raises
                            // PropertyChanged("ProjectReferences") for each reference added.
                            ProjectReferences.Add(x);
                        }
                    }
                );
            }

            // Only excluded files are read here. InDevelopmentFiles keeps whatever it held before
            // LoadFrom.
            List<string> excludes = store.GetValue<List<string>>("ExcludedFiles");

            if (excludes == null)
            {
                this.ExcludedFiles = new ObservableCollection<string>();
            }
            else
            {
                this.ExcludedFiles = new ObservableCollection<string>(excludes);
            }

            List<string> disabledTranslatorsList = store.GetValue<List<string>>("DisabledTranslators");

            if (disabledTranslatorsList == null)
            {
                this.disabledTranslators = new List<string>();
            }
            else
            {
                // Keeps the list instance returned by the store.
                this.disabledTranslators = disabledTranslatorsList;
            }

            // A non-empty value is parsed with new Guid, which throws FormatException for
            // malformed text and ends the load.
            string projectGuidStr = store.GetValue<string>("ProjectGuid");

            if (!string.IsNullOrEmpty(projectGuidStr))
            {
                this.projectGuid = new Guid(projectGuidStr);
            }

            // This block and the string blocks below apply a stored value only when it is
            // non-empty, so the field initializers or earlier values survive when the element is
            // missing or blank.
            string url = store.GetValue<string>("ScheduleServerUrl");

            if (!string.IsNullOrEmpty(url))
            {
                // Written to the field directly. The lazy default in the getter still applies when
                // the stored value was empty.
                this.scheduleServerUrl = url;
            }

            // Written only into scheduledProjecPath.
            string localPath = store.GetValue<string>("ScheduleProjectPath");
            if (!string.IsNullOrEmpty(localPath))
            {
                this.scheduledProjecPath = localPath;
            }

            // Read unconditionally, unlike the strings around it.
            this.scheduledUseTFSVersion = store.GetValue<bool>("ScheduledUseTFSVersion");

            string tpUrl = store.GetValue<string>("TeamPulseServerUrl");

            if (!string.IsNullOrEmpty(tpUrl))
            {
                this.teamPulseServerUrl = tpUrl;
            }

            // Read unconditionally, so a file without this element loses the -1 default for
            // whatever GetValue returns.
            this.teamPulseDefaultProjectId = store.GetValue<int>("TeamPulseDefaultProjectId");

            string qcUrl = store.GetValue<string>("QcServerUrl");

            if (!string.IsNullOrEmpty(qcUrl))
            {
                this.qcServerUrl = qcUrl;
            }

            string qcProject = store.GetValue<string>("QcProject");

            if (!string.IsNullOrEmpty(qcProject))
            {
                this.qcProject = qcProject;
            }

            // The local shadows the field, so the assignment below needs the `this.` qualifier.
            string bugTitleMask = store.GetValue<string>("BugTitleMask");

            if (!string.IsNullOrEmpty(bugTitleMask))
            {
                this.bugTitleMask = bugTitleMask;
            }

            string bugMask = store.GetValue<string>("BugDescriptionMask");

            if (!string.IsNullOrEmpty(bugMask))
            {
                this.bugDescriptionMask = bugMask;
            }

            string qcDomain = store.GetValue<string>("QcDomain");

            if (!string.IsNullOrEmpty(qcDomain))
            {
                this.qcDomain = qcDomain;
            }

            // Read unconditionally, replacing the true default.
            this.promptNameOnAddElement = store.GetValue<bool>("PromptNameOnAddElement");

            // A stored 0 keeps the current value, 60000 by default. The same holds for the element
            // wait timeout, which defaults to 15000.
            int clientReadyTimeout = store.GetValue<int>("QuickExecutionClientReadyTimeout");
            if (clientReadyTimeout != 0)
            {
                this.quickExecutionClientReadyTimeout = clientReadyTimeout;
            }

            int elementWaitTimeout = store.GetValue<int>("QuickExecutionElementWaitTimeout");
            if (elementWaitTimeout != 0)
            {
                this.quickExecutionElementWaitTimeout = elementWaitTimeout;
            }

            // The factory must be initialized before LoadedProviders and ProviderCollection are
            // used below.
            BugTrackersFactory.Current.Initialize();

            // Removes the entry keyed 'TeamPulse Server' from the backing XML itself before the
            // providers dictionary is read, so that provider's saved settings are never applied.
            // The store's document is changed in place.
            var tpServerSettings = store.BackingStore.SelectSingleNode("/ProjectSettings/ProvidersSettings");
            if (tpServerSettings != null)
            {
                var settings = tpServerSettings.SelectSingleNode(@"Item[@Key='TeamPulse Server']");
                if (settings != null)
                {
                    tpServerSettings.RemoveChild(settings);
                }
            }

            // Replaces both bug tracker fields with whatever the store returns, which may be null.
            // The getters later turn null into empty collections.
            this.bugTrackerPersistableSettings = store.GetValue<Dictionary<string, BugTrackerPersistableSettings>>("ProvidersSettings");
            this.activeBugTrackers = store.GetValue<List<string>>("ActiveBugTrackers");

            // Applies provider settings the same way OnDeserialized does: reset every loaded
            // provider, then apply saved entries that match by name.
            if (this.bugTrackerPersistableSettings != null && this.bugTrackerPersistableSettings.Any())
            {
                foreach (var bt in BugTrackersFactory.Current.LoadedProviders)
                {
                    bt.ResetSettings();

                    if (this.bugTrackerPersistableSettings.ContainsKey(bt.Name))
                    {
                        bt.ApplyPersistableSettings(this.bugTrackerPersistableSettings[bt.Name]);
                    }
                }

                // Unlike OnDeserialized, this path checks for a null active list before setting
                // ShouldSubmit, leaving the wrappers unchanged in that case.
                if (activeBugTrackers != null)
                {
                    foreach (BugTrackerWrapper bw in BugTrackersFactory.Current.ProviderCollection)
                    {
                        bw.ShouldSubmit = this.activeBugTrackers.Contains(bw.Name);
                    }
                }
            }
            
            // The WPF window-state flag is read only for files whose project version is at least
            // the designer version. Older files keep the field's current value. ProjectVersion
            // must hold a parsable version here.
            if (new Version(ProjectVersion) >= new Version(VersionConstants.DesignerVersion))
            {
                this.recordWpfWindowStateChanged = store.GetValue<bool>("RecordWpfWindowStateChanged");
            }
        }

        /// <summary>
        /// Gets or sets the XML blob.
        /// </summary>
        /// <value>The XML blob.</value>
        XmlBlob IXmlPersistable.XmlBlob { get; set; }

        #endregion

        #region Json.Net Setup Methods

        [OnError]
        public static void OnError(StreamingContext context, ErrorContext errorContext)
        {
            // Reports the failure through TraceInfo. Setting Handled then lets deserialization
            // continue, so one bad member does not abort the whole read.
            TraceInfo.Error.ReportException(errorContext.Error);
            errorContext.Handled = true;
        }

        #endregion

        #region Privates & Constants

        /// <summary>
        /// Public and read-only. No member of this class uses it.
        /// </summary>
        public static readonly string SETTINGS_FILENAME = "Settings.aiis";
        /// <summary>
        /// Public and mutable. Both per-user path helpers combine it with the application data
        /// folder, so changing it moves where those files are read and written.
        /// </summary>
        public static string ArtOfTestFolderName = "ArtOfTest";

        /// <summary>
        /// Fields without initializers start as null or false in the constructors. After a data
        /// contract read, the same holds for any member absent from the data.
        /// </summary>
        private string qcUserName;
        private bool qcSkipAuthDialog;
        private string qcDomain;
        private string qcProject;
        private string tfsUserName;
        private string tfsDomain;
        private bool tpSkipAuthDialog;
        private bool tpUseWindowsAuth;
        private string tpUserName;
        private bool hideFindExpWelcome;
        private bool skipDeleteElementPrompt;
        private bool shouldDeleteElement;
        private string defaultWPFApplication;
        private bool useHttpProxy;
        private bool trackActiveFile;
        private List<Uri> urlHistory;
        private bool skipTranslatorsOptimization;
        private Dictionary<string, IdentificationOptionsScheme> identificationOptionSchemes;
        private Dictionary<string, BugTrackerPersistableSettings> bugTrackerPersistableSettings;
        private List<string> activeBugTrackers;
        private bool searchByImageFirst;
        private bool simulateRealClickByDefault;
        private bool simulateRealTypingByDefault;
        private IRepositoryInfo sourceControlRepository;
        private bool sourceControlOnline;
        /// <summary>
        /// Set by OnPropertyChanged. Cleared by DeserializeFromString and by the IsDirty setter,
        /// which ignores the value passed in.
        /// </summary>
        private bool isDirty;
        private AssemblyReferenceCollection projectReferences;
        private string projectVersion;
        private string projectNamespace;
        private string projectAssemblyName;
        private string projectOutputFolder;
        private ObservableCollection<string> excludedFiles;
        private ObservableCollection<string> inDevelopmentFiles;
        private List<string> disabledTranslators;
        private bool skipSavePrompt;
        private string scheduleServerUrl;
        private bool isScheduleServerRemote;
        private NotificationSettings notificationSettings;
        private string scheduledProjecPath;
        private bool scheduledUseTFSVersion;
        private Guid projectGuid;
        private string qcServerUrl;
        private bool recordWpfWindowStateChanged;
        private bool disableUIAUsage;
        private bool bugAutoSubmit;
        private bool useLegacySilverlightFindLogic;
        private bool skipFindExpressionSetDataDrivenWarning;
        private PersistableBrowserOptions selectedBrowserOption;
        private bool stopShowingHandlerViewTips;
        private bool stopShowingLoadConditionsViewTips;
        private bool stopShowingLoadResultsViewTips;
        private bool stopShowingLoadUserGroupsViewTips;
        private bool stopShowingLoadRunViewTips;

        /// <summary>
        /// NonSerialized affects only runtime binary serialization. The data contract serializer
        /// reaches this object through the ExtensionData property.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataObject;

        /// <summary>
        /// Initializers from here down apply only when a constructor runs. A data contract read
        /// skips them, so getters such as SilverlightConnectTimeout and
        /// BugTrackerPersistableSettings make up for missing values.
        /// </summary>
        private bool tfsSkipAuthDialog = true;
        private bool promptNameOnAddElement = true;
        private bool webComponents = true;
        private bool preserveProjectState = true;
        /// <summary>
        /// Evaluated once per instance at construction, from System.Drawing's predefined red.
        /// </summary>
        private int highlightBorderColor = System.Drawing.Color.Red.ToArgb();
        private int highlightBorderSize = 1;
        private double menuHoldTime = 1d;
        private GeneratedElementIdentificationType generatedElementIdentificationType = GeneratedElementIdentificationType.PageElements;
        private bool absoluteDragDrop = true;
        private int imageScalePercentage = 75;
        /// <summary>
        /// The default selection uses the same constant OnDeserialized uses when it re-keys a
        /// legacy "Default" scheme.
        /// </summary>
        private string selectedIdentificationScheme = IdentificationOptionsScheme.DefaultIdentificationSchemeName;
        private UnitTestType unitTestTypeGeneration = UnitTestType.VS;
        private PageUriCompareMode uriRecordMode = PageUriCompareMode.FullPathAndQuery;
        /// <summary>
        /// The default unit test base class name. LoadFrom overwrites it unconditionally from the
        /// "BaseClassName" key.
        /// </summary>
        private string baseClassName = "BaseWebAiiTest";
        private string recorderBaseUrl = string.Empty;
        private bool storyboardCaptureEnabled = true;
        private bool elementImageCapturingEnabled = true;
        private bool useScreenshotCache = true;
        private bool enableImageSearch = true;
        private bool scrollOnImageSearch = true;
        private bool displayElementImagePreview = true;
        private int elementImageThreshold = 90;
        private int elementImageSearchTimeout = 15000;
        private int elementImageSearchDelay = 300;
        private bool simulateRealSilverlightUserByDefault = true;
        private SelectDropDownType defaultDropDownSelection = SelectDropDownType.ByValue;
        /// <summary>
        /// Matches the fallback in the SilverlightConnectTimeout getter, so an unset value reads as
        /// 60000 either way.
        /// </summary>
        private int silverlightConnectTimeout = 60000;
        private CodeGenerationLanguage codeGenLang = CodeGenerationLanguage.NotSet;
        private string teamPulseServerUrl = string.Empty;
        /// <summary>
        /// Must stay outside the range of real project ids so it can stand for "none".
        /// </summary>
        private int teamPulseDefaultProjectId = -1;
        private int quickExecutionElementWaitTimeout = 15000;
        private int quickExecutionClientReadyTimeout = 60000;
        private bool showLoadFeatureTour = true;
        /// <summary>
        /// The placeholders must match exactly what FormattedBugTitleMask replaces, "{Step name}"
        /// and "{Test name}". A mask using any other spelling keeps them as literal text.
        /// </summary>
        private string bugTitleMask = "{Step name} step on {Test name} test failed.";
        private string bugDescriptionMask = "{Description}";
        private bool bugAddAttachment = true;
        private bool recordjQueryInDescriptorsIfPossible = true;
        /// <summary>
        /// Initialized here so a newly constructed instance never has a null dictionary.
        /// ReadPerUserSettings applies the same fallback for files without it.
        /// </summary>
        private Dictionary<Guid, bool> skipUploadScheduledJobToStoragePromptPerProject = new Dictionary<Guid, bool>();

        /// <summary>
        /// Used by every encrypted password setter. It accepts both encrypted text and text that
        /// was stored without encryption.
        /// </summary>
        private static string DecryptPassword(string value)
        {
            var decryptedPassword = string.Empty;

            try
            {
                // Only FormatException is caught. Any other exception from DecryptString reaches
                // the password setter's caller.
                decryptedPassword = Telerik.Licensing.LicenseManager.DecryptString(value);

                // An empty decryption result falls back to the input, so an empty stored value
                // loads as empty, and a value that decrypts to nothing is kept as stored.
                if (string.IsNullOrEmpty(decryptedPassword))
                {
                    return value;
                }
            }
            catch (FormatException)
            {
                // Text that DecryptString cannot parse is treated as a plain password and returned
                // unchanged.
                return value;
            }

            return decryptedPassword;
        }
        #endregion
    }
}
