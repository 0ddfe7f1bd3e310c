/*
 * Abstract base that carries a typed AutomationDescriptor through the IRuleEditor steps, while
 * subclasses supply the parameters and the mapping to and from the descriptor. Initialize calls
 * InitParams and records success in _paramsCreated. LoadDescriptor initializes on demand, then
 * passes the descriptor to InitDescriptor. Apply builds a descriptor if none was loaded and calls
 * SaveDescriptor, and the Descriptor getter runs Apply on every read.
 */
using System;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility.Editors
{
	[Obsolete("Please use the new Sentence/SentenceParam decorators")]
    [CLSCompliant(false)]
	public abstract class RuleEditor<TDescriptor> : IRuleEditor where TDescriptor : AutomationDescriptor, new()
	{
		protected IRuleParameter[] _parameters = null;
		protected bool _paramsCreated = false;
		protected TDescriptor _loadedDescriptor;
		protected ITargetElement _targetElement = null;
		protected bool _withoutElement;
		/// <summary>
		/// Returned as the error when InitParams yields no parameters; nothing in this class
		/// assigns it, so subclasses set it.
		/// </summary>
		protected string _failureToInitError;
		#region Abstract Methods and Properties
		public abstract string ElementTargetsKey{get;}

		public abstract IRuleParameter[] InitParams(ITargetElement element, bool withoutElement);
		public abstract void InitDescriptor(TDescriptor descriptor);
		public abstract void SaveDescriptor(ref TDescriptor descriptor);
		public abstract bool Validate(out string errorInfo);
		#endregion
		public RuleEditor()
		{
        }
		#region IRuleEditor Members

		/// <summary>
		/// Returns false with an error when InitParams returns an empty array or throws; any
		/// exception, including one from a null array, becomes the error text. With withoutElement
		/// set, parameters that disallow editing become read-only.
		/// </summary>
		public bool Initialize(ITargetElement element, bool withoutElement, out string error)
		{
			_withoutElement = withoutElement;
			_targetElement = element;

			try
			{
				_parameters = this.InitParams(_targetElement, withoutElement);
				if (_parameters.Length > 0)
				{
					if (_withoutElement)
					{
						foreach (IRuleParameter param in _parameters)
						{
							if (!param.AllowEdit)
							{
								param.IsReadOnly = true;
							}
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
			catch(Exception ex)
			{
				error = string.Format("Error creating the RuleEditor. Exception: {0}", ex.ToString());
				return false;
			}
		}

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
					Initialize(descriptor.Targets[this.ElementTargetsKey], withoutElement, out error);
				}
			}
			// A descriptor of another type becomes null through the as cast, so InitDescriptor
			// receives null and a later Apply builds a fresh descriptor.
			_loadedDescriptor = descriptor as TDescriptor;

			this.InitDescriptor(_loadedDescriptor);
		}

		public void Apply()
		{
			if (!_paramsCreated)
				throw new InvalidOperationException("Calling Apply on a rule before it has been initialized!");

			if(_loadedDescriptor == null)
			{
				// The new descriptor gets the current target under ElementTargetsKey before
				// SaveDescriptor fills it.
				_loadedDescriptor = new TDescriptor();
				_loadedDescriptor.Targets.Add(this.ElementTargetsKey, _targetElement);
			}
			SaveDescriptor(ref _loadedDescriptor);
		}

		public virtual bool ValidateParameters(out string errorInfo)
		{
			return Validate(out errorInfo);
		}
		#endregion

		#region IRuleEditor Properties
		public AutomationDescriptor Descriptor
		{
			get
			{
				this.Apply();
				return _loadedDescriptor;
			}
		}

		public IRuleParameter[] Parameters
		{
			get {return _parameters;}
		}

		public ITargetElement TargetElement
		{
			get{return _targetElement;}
		}

		public string FailureToInitError
		{
			get { return _failureToInitError; }
		}
		#endregion
	}
}
