using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Base class for all action blocks that can be inserted in the test file by the developer
    /// or provided programmatically to the Orchestrator. 
    /// </summary>
    /// <remarks>
    /// When inherting , you can set the Name of the action using the attribute ActionDescriptorAttribute
    /// on the derived type.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public abstract class ActionDescriptor : AutomationDescriptor
    {
        /// <summary>
        /// Backing field for ClosesBrowser. Starts false, which matches the DefaultValue(false)
        /// declared on the property.
        /// </summary>
        private bool _closesBrowser;

        #region Abstract

        /// <summary>
        /// Method that implements the implementation of this action.
        /// </summary>
        /// <param name="browser"></param>
        public abstract void Execute(Browser browser);

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ActionDescriptor()
        {

        }
        /// <summary>
        /// Creates a new ActionDescriptor.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="target"></param>
        public ActionDescriptor(string name, Element target)
            : base(name, target)
        {
        }

        /// <summary>
        /// Creates a new ActionDescriptor
        /// </summary>
        /// <param name="names"></param>
        /// <param name="targets"></param>
        public ActionDescriptor(string names, params Element[] targets)
            : base(names, targets)
        {
         }

        #endregion

        #region  Properties
        /// <summary>
        /// Gets or sets if this action closes the browser or moves the current page to a different url 
        /// imposing the need to wait for 
        /// page load once this action is executed. 
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "ClosesBrowser")]
        [Description("When set, indicates to the automation that this action will force the browser to close. (i.e. calls window.close). This is typical in html pop-ups")]
        [DefaultValue(false)]
        public bool ClosesBrowser
        {
            // Only the property carries DataMember, so the value is serialized under the name
            // "ClosesBrowser" and this field is not serialized on its own.
            get { return _closesBrowser; }
            // Raises the change notification on every assignment, even when the value is
            // unchanged. The string must match the property name so listeners can resolve the
            // property.
            set { _closesBrowser = value; OnPropertyChanged("ClosesBrowser"); }
        }


        #endregion
    }
}
