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
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Base class for all action blocks that can be inserted in the test file by the developer
    /// or provided programmatically to the Orchestrator. 
    /// The actions on a browser page (HTML): the execution engine hands every action its host,
    /// here the active browser, which Execute(Browser) receives.
    /// </summary>
    /// <remarks>
    /// When inherting , you can set the Name of the action using the attribute ActionDescriptorAttribute
    /// on the derived type.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public abstract class HtmlActionDescriptor : ActionDescriptor, IInspectWebSettings
    {
        /// <summary>
        /// Backing field for ClosesBrowser. Starts false, which matches the DefaultValue(false)
        /// declared on the property.
        /// </summary>
        private bool _closesBrowser;
        private int _ajaxTimeout;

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
        public HtmlActionDescriptor()
        {

        }
        /// <summary>
        /// Creates a new ActionDescriptor.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="target"></param>
        public HtmlActionDescriptor(string name, ITargetElement target)
            : base(name, target)
        {
        }

        /// <summary>
        /// Creates a new ActionDescriptor
        /// </summary>
        /// <param name="target"></param>
        public HtmlActionDescriptor(ITargetElement target)
            : base(target)
        {
         }

        #endregion

        /// <summary>
        /// The host of an HTML action is a browser.
        /// </summary>
        public override void Execute(IAutomationHost autoHost)
        {
            Execute((Browser)autoHost);
        }

        /// <summary>
        /// Lets the action adjust itself to the project's settings when it is recorded (for example,
        /// make its URL relative to the recorder's base URL). Nothing to adjust by default.
        /// </summary>
        public virtual void InspectWebSettings(UserSettings settings)
        {
        }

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

        /// <summary>
        /// Milliseconds to wait for the page's pending AJAX calls before the action runs; 0 waits for none.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "AjaxTimeout", IsRequired = false)]
        [Description("Milliseconds to wait for the page's pending AJAX calls before the action runs (0: no wait).")]
        public int AjaxTimeout
        {
            get { return _ajaxTimeout; }
            set { _ajaxTimeout = value; OnPropertyChanged("AjaxTimeout"); }
        }

        /// <summary>
        /// Whether the action also triggers the jQuery event of the change it makes; actions that
        /// support it keep and show their own value.
        /// </summary>
        [Browsable(false)]
        public virtual bool UsejQuery { get; set; }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }


        #endregion
    }
}
