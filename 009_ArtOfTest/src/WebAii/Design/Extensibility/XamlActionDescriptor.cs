using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Base of the actions on XAML elements. The host of the action is the XAML application
    /// (IApplication); an action that only knows a Silverlight application overrides
    /// Execute(SilverlightApp) instead.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public abstract class XamlActionDescriptor : ActionDescriptor
    {
        private bool _simulateRealUser;

        public XamlActionDescriptor()
        {
        }

        public XamlActionDescriptor(ITargetElement target)
            : base(target)
        {
        }

        public XamlActionDescriptor(string name, ITargetElement target)
            : base(name, target)
        {
        }

        /// <summary>
        /// The host of a XAML action is the application that holds its elements.
        /// </summary>
        public override void Execute(IAutomationHost autoHost)
        {
            Execute((IApplication)autoHost);
        }

        /// <summary>
        /// Runs the action against the application; by default through Execute(SilverlightApp).
        /// </summary>
        public virtual void Execute(IApplication hostApp)
        {
            SilverlightApp app = hostApp as SilverlightApp;
            if (app == null)
            {
                throw new NotSupportedException(string.Format("{0} runs only against a Silverlight application.", GetType().Name));
            }

            Execute(app);
        }

        /// <summary>
        /// Runs the action against a Silverlight application.
        /// </summary>
        public virtual void Execute(SilverlightApp hostApp)
        {
            throw new NotSupportedException(string.Format("{0} does not run against a Silverlight application.", GetType().Name));
        }

        /// <summary>
        /// Whether the action drives the mouse and keyboard like a user instead of setting the
        /// element's state directly.
        /// </summary>
        [DataMember(Name = "SimulateRealUser", IsRequired = false)]
        [Category("Behavior")]
        [Description("Whether to drive the mouse and keyboard like a real user.")]
        public virtual bool SimulateRealUser
        {
            get { return _simulateRealUser; }
            set
            {
                _simulateRealUser = value;
                OnPropertyChanged("SimulateRealUser");
            }
        }

        /// <summary>
        /// Takes the data gathered for the step while recording (for example, the date picked in a
        /// calendar); steps that gather data set it on themselves. Nothing to take by default.
        /// </summary>
        public virtual void OnDataGathered(object data)
        {
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Xaml; }
        }
    }
}
