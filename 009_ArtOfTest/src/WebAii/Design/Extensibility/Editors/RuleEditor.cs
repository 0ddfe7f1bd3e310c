using System;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Plugins;

namespace ArtOfTest.WebAii.Design.Extensibility.Editors
{
    /// <summary>
    /// Base for rule editors: builds the rule's parameters, loads them from a descriptor of type
    /// TDescriptor and writes them back to it. TDescriptor needs a parameterless constructor
    /// because Apply creates one when none was loaded.
    /// </summary>
    [global::System.CLSCompliant(false)]
    public abstract class RuleEditor<TDescriptor> : IRuleEditor
        where TDescriptor : AutomationDescriptor, new()
    {
        /// <summary>
        /// An array of all the parameters that are evaluated by the rule represented
        /// by this instance.
        /// </summary>
        protected IRuleParameter[] _parameters;

        /// <summary>
        /// Whether the parameter initialization was successful of not.
        /// </summary>
        protected bool _paramsCreated;

        /// <summary>
        /// The loaded descriptor if one is supplied when calling LoadDescriptor().
        /// </summary>
        protected TDescriptor _loadedDescriptor;

        /// <summary>
        /// The element currently targeted by this rule.
        /// </summary>
        protected Element _targetElement;

        /// <summary>
        /// True when the rule is used without a target element; Initialize then makes every
        /// parameter that does not allow editing read-only.
        /// </summary>
        protected bool _withoutElement;

        /// <summary>
        /// Generic error message specifed by the rule implementation if it fails to be initialized with a valid element.
        /// </summary>
        protected string _failureToInitError;

        /// <summary>
        /// Key under which the target element is stored in the descriptor's Targets, both when a
        /// descriptor is loaded and when Apply creates one.
        /// </summary>
        public abstract string ElementTargetsKey { get; }

        /// <summary>
        /// Initialize the different <see cref="RuleParameterEditor{TParam}"/> objects according
        /// to the given <see cref="Element"/>.
        /// </summary>
        /// <param name="element">The target <see cref="Element"/> of the rule.</param>
        ///  <param name="withoutElement"> Indicates if the rule will be use for design-time or code-behind time verifications? </param>
        /// <returns>The parameters of the rule. An empty array means the rule failed to initialize, for example
        /// when the target element is not of proper type.</returns>
        public abstract IRuleParameter[] InitParams(Element element, bool withoutElement);

        /// <summary>
        /// Copies the loaded descriptor's values into the parameters. Runs after the parameters
        /// exist and may be given null when the descriptor passed to LoadDescriptor is not a
        /// TDescriptor.
        /// </summary>
        public abstract void InitDescriptor(TDescriptor descriptor);

        /// <summary>
        /// Writes the parameter values into the descriptor; passed by ref so an implementation can
        /// replace the instance.
        /// </summary>
        public abstract void SaveDescriptor(ref TDescriptor descriptor);

        public abstract bool Validate(out string errorInfo);

        public RuleEditor()
        {
        }

        #region IRuleEditor Inherited Members

        /// <summary>
        /// Returns false with a message when InitParams returns an empty array or throws;
        /// _paramsCreated stays false in those cases, so a later Apply throws.
        /// </summary>
        public bool Initialize(Element element, bool withoutElement, out string error)
        {
            _withoutElement = withoutElement;
            _targetElement = element;

            try
            {
                // Intialize the parameters
                _parameters = InitParams(_targetElement, withoutElement);

                // An empty array is the rule's signal that the element does not fit it, so
                // _failureToInitError becomes the error.
                if (_parameters.Length > 0)
                {
                    if (_withoutElement)
                    {
                        foreach (IRuleParameter p in _parameters)
                        {
                            if (p.AllowEdit == false)
                                p.IsReadOnly = true;
                        }
                    }

                    error = string.Empty;
                }
                else
                {
                    error = _failureToInitError;
                    return false;
                }

                _paramsCreated = true;
                return true;
            }
            catch (Exception ex)
            {
                error = string.Format("Error creating the RuleEditor. Exception: {0}",
                    ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Initializes once, on the first load only; the element comes from the descriptor's
        /// Targets unless withoutElement is set. A failed Initialize here is ignored.
        /// </summary>
        public void LoadDescriptor(AutomationDescriptor descriptor, bool withoutElement)
        {
            if (!_paramsCreated)
            {
                string error;

                if (withoutElement)
                {
                    Initialize(null, withoutElement, out error);
                }
                else
                {
                    Initialize(
                        descriptor.Targets[ElementTargetsKey],
                        withoutElement,
                        out error);
                }
            }

            // A descriptor of another type becomes null here, and Apply will then create a new
            // TDescriptor.
            _loadedDescriptor = descriptor as TDescriptor;
            InitDescriptor(_loadedDescriptor);
        }

        public void Apply()
        {
            // ......Apply should only be called when the descriptor no longer needs to be 
            // edited. This function is not meant to be continuiously called.
            if (!_paramsCreated)
            {
                throw new InvalidOperationException("Calling Apply on a rule before it has been initialized!");
            }

            // If the loaded descriptor is null, we need to create a new instance, that way
            // this editor instance is always in sync with it's descriptor.
            if (_loadedDescriptor == null)
            {
                _loadedDescriptor = new TDescriptor();
                _loadedDescriptor.Targets.Add(ElementTargetsKey, _targetElement);
            }

            // Runs on every Apply, so repeated calls overwrite the descriptor with the current
            // parameter values.
            SaveDescriptor(ref _loadedDescriptor);
        }

        public virtual bool ValidateParameters(out string errorInfo)
        {
            return Validate(out errorInfo);
        }

        /// <summary>
        /// Reading this property calls Apply, so it throws before initialization and otherwise
        /// saves the parameters on every read.
        /// </summary>
        public AutomationDescriptor Descriptor
        {
            get
            {
                Apply();
                return _loadedDescriptor;
            }
        }

        #endregion

        #region IRuleEditor Properties
        public IRuleParameter[] Parameters
        {
            get
            {
                return _parameters;
            }
        }

        public Element TargetElement
        {
            get { return _targetElement; }
        }
        public string FailureToInitError
        {
            get { return _failureToInitError; }
        }

        #endregion
    }
}
