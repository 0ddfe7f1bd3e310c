using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;


namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// This base class for all verifications, allowing external sub classes to be used
    /// as verification steps within a test
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public abstract class VerificationDescriptor : AutomationDescriptor
    {
        #region Public Constructors

        public VerificationDescriptor()
        {
        }

        public VerificationDescriptor(ITargetElement target)
            : base (target)
        {
        }

        public VerificationDescriptor(string name, ITargetElement target)
            : base(name, target)
        {
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Extract the values needed for the verification from the target host
        /// </summary>
        public abstract void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore);

        /// <summary>
        /// Verify the extracted values
        /// </summary>
        public abstract VerificationResult Verify(DescriptorValueStore dataStore);

        #endregion

        /// <summary>
        /// Verification: The name with which this verification result is published
        /// ExtractStep: The name with which this extraction is published
        /// Wait: The name with which this verification result is published. (only if RoleAsVerification is set)
        /// </summary>
        [DataMember(Name = "DataBindVariableName", IsRequired = false)]
        [Category("Extraction")]
        [Description("The name with which this extraction is published")]
        [PrimaryProperty(AutomationDescriptorType.Verification | AutomationDescriptorType.Wait)]
        public virtual string DataBindVariableName
        {
            get
            {
                return _databindName;
            }
            set
            {
                _databindName = value;
                OnPropertyChanged("DataBindVariableName");
            }
        }
        private string _databindName;

        /// <summary>
        /// Timeout and CheckInterval are in milliseconds as used by WaitSync; the defaults are
        /// 30000 and 500, so a wait makes up to about 60 checks.
        /// </summary>
        [DataMember(Name = "Timeout")]
        [Category("Wait")]
        [Description("The wait time out when acting as a wait")]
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
        private int _timeout = 30000;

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
        private int _checkInterval = 500;


        [DataMember(Name = "EnsureStateIsCurrent", IsRequired = false)]
        [Category("Execution")]
        [Description("Determines whether to make sure the verification is performed over the current target.")]
        public virtual bool EnsureStateIsCurrent
        {
            get { return _ensureTargetIsCurrent; }
            set
            {
                _ensureTargetIsCurrent = value;
                OnPropertyChanged("EnsureStateIsCurrent");
            }
        }
        private bool _ensureTargetIsCurrent = false;

        #region Virtual properties

        /// <summary>
        /// This value determines wheter Wait is an option for this verificaiton
        /// </summary>
        [Category("Wait")]
        [Description("Whether this verification supports waits too.")]
        public virtual bool SupportsWait
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This value determines wheter Wait is an option for this verificaiton
        /// </summary>
        [Category("Wait")]
        [Description("Whether this descriptor can only be a wait.")]
        public virtual bool IsWaitOnly
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public virtual bool SupportsExtraction
        {
            get { return true; }
        }

        [Browsable(false)]
        public override bool SupportsConvertToCode
        {
            // Extraction steps cannot be converted to code; all other roles can.
            get { return this.StepType != AutomationDescriptorType.Extraction; }
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// This method is called to allow the verification to ensure that it is operating
        /// of the most recent state of the targets. The default implementation of this mehtod
        /// simply refreshes all targets.
        /// </summary>
        public virtual void EnsureTargetsAreCurrent()
        {
            foreach (ITargetElement target in Targets.Values)
            {
                target.Refresh();
            }
        }

        /// <summary>
        /// This method is invoked to allow a verification to perform a wait. If there is an error while waiting
        /// or you can not extract values, DO NOT throw an exception, return it in the <see cref="VerificationWaitResult"/>
        /// </summary> 
        public virtual VerificationWaitResult PerformWait(IAutomationHost host)
        {
            WaitSync w = new WaitSync(Timeout, CheckInterval);
            // With automatic result checking turned off, a timeout is left in SyncWaitResult
            // rather than thrown, and is handled below.
            w.AutoCheckResult = false;

            DescriptorValueStore waitValues = new DescriptorValueStore();

            bool matched = w.For<IAutomationHost, DescriptorValueStore>((hst, values) =>
            {
                hst.EnsureStateIsCurrent();
                try
                {
                    // Targets may be briefly out of view while waiting, so a failed refresh is
                    // ignored and the poll carries on.
                    EnsureTargetsAreCurrent();
                }
                catch
                {
                    //
                    // Dont throw if Targets out of view and we are waiting...
                    //
                }
                // Each poll starts from an empty store so that values from an earlier poll cannot
                // satisfy Verify.
                values.Clear();
                ExtractData(hst, values);

                VerificationResult result = Verify(values);
                return result.Passed;
            }, host, waitValues, this.Timeout);

            //
            // If simply primitives, ex. refresh or go back, no extraction
            //
            if (!string.IsNullOrEmpty(w.SyncWaitResult.Error) && waitValues.Count == 0)
                return new VerificationWaitResult(
                    w.SyncWaitResult, new VerificationResult(false, w.SyncWaitResult.Error), waitValues);

            // Otherwise Verify runs once more on the values from the last poll, so the reported
            // result matches the values that were actually extracted.
            return new VerificationWaitResult(w.SyncWaitResult, Verify(waitValues), waitValues);
        }

        /// <summary>
        /// Set the role that this verification has in a test
        /// </summary>
        /// <param name="role"></param>
        public virtual void SetRole(VerificationDescriptorRole role)
        {
            // Throws only for the Wait role; the other roles are always accepted.
            if (!SupportsWait && role == VerificationDescriptorRole.Wait)
                throw new ArgumentException("Verification descriptor SupportsWait is false. It can not converted to a Wait.");

            this.InitType(role);
            OnPropertyChanged("Role");
        }

        /// <summary>
        /// (OPTIONAL):Get a prefix to be appended to the description of this verification. If by default the
        /// description is common, e.g. "Use a method on an object", one can override this method to provide a prefix,
        /// yielding a description such as "Verify that use a method on an object"
        /// </summary>
        public virtual string GetDescriptionPrefix()
        {
            switch (this.StepType)
            {
                case AutomationDescriptorType.Wait:
                    return "Wait for";
                case AutomationDescriptorType.Extraction:
                    return "Extract";
                default:
                    return "Verify";
            }
        }
        #endregion
    }
}
