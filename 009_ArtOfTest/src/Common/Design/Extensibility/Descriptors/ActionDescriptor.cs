#region Using Directives

using System.Runtime.Serialization;

using ArtOfTest.Common;

#endregion

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// In the case of record&replay actions are used by RecordPlugins to
    /// record specific user actions on the Target Element.
    /// 
    /// Actions are also used while building scripts from Tests. Every time a 
    /// test gets saved, RunBuilders (of type ScriptController) handle 
    /// converting an action to its matching code in the corresponding 
    /// language
    /// </summary>
    [System.Serializable]
    [DataContract]
    public abstract class ActionDescriptor : AutomationDescriptor
    {
        #region Constructors (3)

        /// <summary>
        /// Default constructor
        /// </summary>
        public ActionDescriptor()
        {
        }

        /// <summary>
        /// Constructors descriptor with a target element
        /// </summary>
        /// <param name="target">Target element</param>
        public ActionDescriptor(ITargetElement target)
            : base(target)
        {
        }

        /// <summary>
        /// Constructs a descriptor with a name and target element
        /// </summary>
        /// <param name="name">Descriptor name</param>
        /// <param name="target">Target element</param>
        public ActionDescriptor(string name, ITargetElement target)
            : base(name, target)
        {
        }

        #endregion Constructors

        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// Called to execute a descriptor on the host machine
        /// </summary>
        /// <param name="autoHost">Host proxy for executing descriptors</param>
        public abstract void Execute(IAutomationHost autoHost);

        /// <summary>
        /// Whether the step has a value for this property that the step requires; steps with required properties
        /// override it.
        /// </summary>
        public virtual bool HasRequiredValue(string propertyName) { return true; }

        #endregion Methods

        #region Properties (1)

        /// <summary>
        /// Determines if this descriptor is going to be passed to host in order to be
        /// executed
        /// </summary>
        internal virtual bool RequiresHostToExecute { get { return true; } }

        #endregion Properties
    }
}
