/*
 * Holds the state shared by project elements: a lazily created dynamic-property bag, a root path,
 * a path, a friendly name, a parent link and a source-control status. Setting the status raises
 * SourceControlStateChanged only when the value actually differs. GetNameIncludingFolder builds on
 * the virtual RelativePath, which is empty here, and strips a trailing test extension from it.
 */
using System.Diagnostics;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.Collections.Generic;
    using ArtOfTest.Common.SourceControl;

    [DebuggerDisplay("{FriendlyName}::{Path}")]
    public class LightProjectElement
    {
        public event System.Action SourceControlStateChanged;

        /// <summary>
        /// Stays null until DynamicProperties is first read, so an element whose bag is never
        /// touched never allocates a dictionary.
        /// </summary>
        private Dictionary<string, object> _dynamicProperties;
        /// <summary>
        /// Starts as Latest, so assigning Latest to a new element raises no
        /// SourceControlStateChanged.
        /// </summary>
        private SourceControlStatus _sourceControlStatus = SourceControlStatus.Latest;
        private readonly string _providerKey;

        public Dictionary<string, object> DynamicProperties
        {
            get
            {
                if (_dynamicProperties == null)
                {
                    _dynamicProperties = new Dictionary<string, object>();
                }
                return _dynamicProperties;
            }
        }

        public virtual string ProjectRootPath { get; set; } 

        public virtual string Path { get; set; }

        public SourceControlStatus SourceControlStatus
        {
            get { return _sourceControlStatus; }
            set
            {
                // Assigning the same status twice raises the event only once.
                if (_sourceControlStatus != value)
                {
                    _sourceControlStatus = value;
                    OnSourceControlStateChanged();
                }
            }
        }

        public virtual string RelativePath
        {
            get
            {
                // Returns empty in this class, so GetNameIncludingFolder also yields an empty
                // string unless a subclass overrides this.
                return string.Empty;
            }
        }

        public virtual string FriendlyName
        {
            get; set;
        }

        public LightProjectElement Parent
        {
            get;
            set;
        }
 
        public LightProjectElement(string providerKey)
        {
            _providerKey = providerKey;
        }

        internal string GetNameIncludingFolder()
        {
            var result = RelativePath;

            //Remove file extension since "FriendlyName" does not have it.
            if (result.EndsWith(".tstest"))
            {
                // EndsWith has already confirmed the suffix, so LastIndexOf finds that trailing
                // copy: "Folder\\Login.tstest" becomes "Folder\\Login".
                result = result.Remove(result.LastIndexOf(".tstest"), ".tstest".Length);
            }
            else if (result.EndsWith(".aii"))
            {
                result = result.Remove(result.LastIndexOf(".aii"), ".aii".Length);
            }

            return result;
        }

        protected virtual void OnSourceControlStateChanged()
        {
            // The delegate is null while nothing is subscribed, so raising it without this check
            // would throw.
            if (SourceControlStateChanged != null)
            {
                SourceControlStateChanged();
            }
        }
    }
}
