using System;
using System.Windows;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Execution;

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Declares a verification descriptor
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public abstract class VerificationDescriptor : AutomationDescriptor
    {
        private string _databindName;

        /// <summary>
        /// Both values feed WaitSync in PerformWait. With the defaults, 10000 / 500 allows roughly
        /// 20 checks before the timeout.
        /// </summary>
        private int _timeout = 10000;
        private int _checkInterval = 500;

        #region Constructors
        /// <summary>
        /// Creates a new VerificationDescriptor.
        /// </summary>
        public VerificationDescriptor()
            : base()
        {

        }

        /// <summary>
        /// Creates a new VerificationDescriptor.
        /// </summary>
        /// <param name="target">The descriptor to verify.</param>
        public VerificationDescriptor(ITargetElement target)
            : base(target)
        {

        }

        /// <summary>
        /// Creates a new VerificationDescriptor.
        /// </summary>
        /// <param name="name">The name of this descriptor.</param>
        /// <param name="target">The target to verify.</param>
        public VerificationDescriptor(string name, ITargetElement target)
            : base(name, target)
        {

        }
        #endregion

        #region Operational Members
        /// <summary>
        /// Extract data to be bound for verification descriptors.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public abstract void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore);

        /// <summary>
        /// Verifies the extracted data.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public abstract VerificationResult Verify(DescriptorValueStore dataStore);
        #endregion

        #region PUBLIC MEMBERS

        [PrimaryProperty(AutomationDescriptorType.Verification |
                        AutomationDescriptorType.Wait)]
        [DataMember(Name = "DataBindVariableName", IsRequired = false)]
        [Category("Extraction")]
        [Description("The name with which this extraction is published")]
        public virtual string DataBindVariableName
        {
            get
            {
                return _databindName;
            }
            // Each set raises a property change, even when the value is unchanged; Timeout and
            // CheckInterval behave the same way.
            set
            {
                _databindName = value;
                OnPropertyChanged("DataBindVariableName");
            }
        }

        /// <summary>
        /// The wait time out when acting as a wait.
        /// </summary>
        [Category("Wait")]
        [Description("The wait time out when acting as a wait")]
        [DataMember(Name = "Timeout")]
        public virtual int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
                OnPropertyChanged("Timeout");
            }
        }

        /// <summary>
        /// The check interval when acting as a wait.
        /// </summary>
        [DataMember(Name = "CheckInterval")]
        [Category("Wait")]
        [Description("The check interval when acting as a wait")]
        public virtual int CheckInterval
        {
            get
            {
                return _checkInterval;
            }
            set
            {
                _checkInterval = value;
                OnPropertyChanged("CheckInterval");
            }
        }

        /// <summary>
        /// Means whether this verification supports waits too.
        /// </summary>
        [Description("Whether this verification supports waits too.")]
        [Category("Wait")]
        public virtual bool SupportsWait
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Means whether this descriptor is of type Wait only, and can not be converted.
        /// </summary>
        [Description("Whether this descriptor can only be a wait.")]
        [Category("Wait")]
        public virtual bool IsWaitOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Means whether this verification supports Extraction too.
        /// </summary>
        [Browsable(false)]
        public virtual bool SupportsExtraction
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Extraction steps cannot be converted to code; verifications and waits can.
        /// </summary>
        [Browsable(false)]
        public override bool SupportsConvertToCode
        {
            get
            {
                return StepType != AutomationDescriptorType.Extraction;
            }
        }
        

        /// <summary>
        /// Refreshes all targets of the descriptor.
        /// </summary>
        public virtual void EnsureTargetsAreCurrent()
        {
            foreach (ITargetElement target in Targets.Values)
            {
                target.Refresh();
            }
        }

        /// <summary>
        /// Called to perform a wait verification
        /// </summary>
        /// <returns></returns>
        public virtual VerificationWaitResult PerformWait(IAutomationHost host)
        {
            // Polls until Verify passes or Timeout elapses, and the outcome is read from
            // SyncWaitResult afterwards. The timeout goes both to the constructor and to For.
            ArtOfTest.Common.Design.Execution.WaitSync watcher = new WaitSync(Timeout, CheckInterval);
            watcher.AutoCheckResult = false;

            DescriptorValueStore values = new DescriptorValueStore();

            // Each attempt refreshes the host state first, then the targets, then extracts again,
            // so every check runs on current data.
            watcher.For<IAutomationHost, DescriptorValueStore>((hst, store) =>
            {
                hst.EnsureStateIsCurrent();

                // A failed target refresh is ignored, and the attempt goes on to extraction with
                // the targets as they were.
                try
                {
                    EnsureTargetsAreCurrent();
                }
                catch
                {
                }

                // Cleared on every attempt so the store holds only the last attempt's data.
                store.Clear();
                ExtractData(hst, store);

                bool passed = this.Verify(store).Passed;
            
                return passed;

            }, host, values, this.Timeout);

            // The callback returns only Passed, so Verify runs once more on the final values to
            // produce the full result returned with them.
            return new VerificationWaitResult(watcher.SyncWaitResult, Verify(values), values);
        }

        /// <summary>
        /// Throws ArgumentException when asked to become a wait while SupportsWait is false. Every
        /// other role goes to InitType and raises a "Role" change.
        /// </summary>
        public virtual void SetRole(VerificationDescriptorRole role)
        {
            if (!this.SupportsWait && role == VerificationDescriptorRole.Wait)
            {
                throw new ArgumentException("Verification descriptor SupportsWait is false. " +
                    "It can not converted to a Wait.");
            }

            InitType(role);

            OnPropertyChanged("Role");
        }

        /// <summary>
        /// Returns the prefix for the description.
        /// Derived classes may override this method to change the prefix 
        /// to match the descriptor.
        /// </summary>
        /// <returns></returns>
        public virtual string GetDescriptionPrefix()
        {
            // Anything that is neither a Wait nor an Extraction is described as a verification.
            if (StepType == AutomationDescriptorType.Wait)
            {
                return "Wait for";
            }
            else if (StepType == AutomationDescriptorType.Extraction)
            {
                return "Extract";
            }
            else
            {
                return "Verify";
            }
        }
        #endregion
    }
}
