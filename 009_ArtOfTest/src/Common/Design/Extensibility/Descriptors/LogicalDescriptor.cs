using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;


namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// This base class of all logical steps. Logical steps are used to define conditions
    /// in which certain steps execute instead of other steps depending upon the result
    /// of a supplied verification 
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [System.Diagnostics.DebuggerDisplay("NumberOfBranches={NumberOfBranches}, IsLoop={IsLoop}, LoopCurrent={LoopCurrent}")]
    public abstract class LogicalDescriptor : AutomationDescriptor
    {
        #region Public abstract collection properties

        /// <summary>
        /// Retrieve the steps that should follow the logical step. Optionally
        /// you can return what <paramref name="branchTaken"/> this choice resulted
        /// from.
        /// </summary>
        /// <param name="result">The result of the verification external to this method</param>
        /// <param name="dataStore"></param>
        /// <param name="branchTaken"></param>
        /// <returns></returns>
        public abstract AutomationStepList GetNextSteps(IVerificationResult result, DescriptorValueStore dataStore, out int branchTaken);

        /// <summary>
        /// Retrieve the number of branches that this descriptor can support
        /// </summary>
        [Browsable(false)]
        public abstract int NumberOfBranches { get; }

        /// <summary>
        /// True when the descriptor repeats its branch instead of choosing one once.
        /// </summary>
        [Browsable(false)]
        public abstract bool IsLoop { get; }
        #endregion

        /// <summary>
        /// Create a new instance of this descriptor
        /// </summary>
        public LogicalDescriptor()
        {
            _branches = new Dictionary<int, LogicalBranchData>();
            base.StepType = AutomationDescriptorType.Logical;
        }

        /// <summary>
        /// Create a new instance of this descriptor using a supplied verificaion
        /// </summary>
        /// <param name="verification"></param>
        public LogicalDescriptor(VerificationDescriptor verification)
            : this()
        {
            Verification = verification;
        }

        /// <summary>
        /// Get or set the verification used to facilitate branching
        /// </summary>
        [DataMember(Name = "Verification")]
        [Description("The verification this descriptor uses to determine the execution path")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public VerificationDescriptor Verification
        {
            get
            {
                return _verification;
            }

            set
            {
                if (_verification != value)
                {
                    _verification = value;
                    // The element descriptors are shared with the verification rather than copied,
                    // and they are reset to an empty set when the verification is cleared.
                    this.ElementDescriptors = (_verification == null) ?
                        new Dictionary<string, ElementDescriptor>() : _verification.ElementDescriptors;

                    OnPropertyChanged("Verification");
                }
            }
        }
        private VerificationDescriptor _verification;

        /// <summary>
        /// This is actually the private field that holds the LogicalBranchData which
        /// is returned in the collection property
        /// </summary>
        [DataMember(Name = "Branches")]
        [Description("Depending on the result of the verification descriptor, execution may be branched to one of the " +
            "AutomationStepLists in this dictionary")]
        internal Dictionary<int, LogicalBranchData> Branches
        {
            get { return _branches; }
            set
            {
                _branches = value;
            }
        }
        private Dictionary<int, LogicalBranchData> _branches;

        /// <summary>
        /// Branch numbers start at 0; a number at or above NumberOfBranches throws, while a valid
        /// branch with no steps returns null. Negative numbers are not checked here.
        /// </summary>
        public AutomationStepList GetStepsForBranch(int branch)
        {
            if (branch > NumberOfBranches - 1)
                throw new IndexOutOfRangeException();

            LogicalBranchData data = null;

            if (!_branches.TryGetValue(branch, out data)) return null;

            return data.StepList;
        }

        /// <summary>
        /// Add a branch
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="steps"></param>
        /// <param name="description"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public bool AddStepsForBranch(int branch, AutomationStepList steps, string description, int order)
        {
            if (branch > NumberOfBranches - 1)
                throw new IndexOutOfRangeException();

            if (_branches.ContainsKey(branch))
                return false;

            if (_branches.Any(b => b.Value.Order == order))
                return false;

            _branches.Add(branch, new LogicalBranchData(branch, steps, description, order, true));

            return true;
        }

        public void RemoveStepsForBranch(int branch)
        {
            if (branch > NumberOfBranches - 1)
                throw new IndexOutOfRangeException();

            // Removing a branch that was never added does nothing.
            _branches.Remove(branch);
        }
        #region AutomationDescriptor and virtual members

        /// <summary>
        /// Technology type inherited from the verification descriptor
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get {
                // Without a verification the step reports Html.
                if (Verification == null)
                    return TechnologyType.Html;
                return Verification.TechnologyType;
            }
        }

        /// <summary>
        /// Get whether the verification is ediable
        /// </summary>
        [Browsable(false)]
        public virtual bool UserEditableVerification
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Get the description pertinient to the branch.
        /// </summary>
        /// <param name="branch">The branch number</param>
        /// <returns></returns>
        public virtual string GetBranchDescription(int branch)
        {
            return string.Format(Branches[branch].Description,
                this.Verification.FriendlyDescription);
        }

        [Browsable(false)]
        public override bool SupportsConvertToCode
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override int WaitOnElementsTimeout
        {
            get
            {
                return 0;
            }
        }

        [Browsable(false)]
        public override bool WaitOnElements
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override bool DontUseDomState
        {
            get
            {
                return true; // Must be true for verificaitons run offline, etc..
            }
        }

        [Browsable(false)]
        public virtual int LoopCurrent
        {
            get
            {
                return _loopCurrent;
            }
            set
            {
                _loopCurrent = value;
            }
        }
        private int _loopCurrent = 0;

        [Browsable(false)]
        public override SearchElementOrderType SearchByImageFirst
        {
            get
            {
                return SearchElementOrderType.False;
            }
        }

        [Browsable(false)]
        public override DataRow Data
        {
            get
            {
                return base.Data;
            }
            set
            {
                // The data row is passed on to the verification as well, so that both evaluate
                // against the same data row.
                base.Data = value;

                if (Verification != null)
                    Verification.Data = value;
            }
        }

        #endregion
    }
}
