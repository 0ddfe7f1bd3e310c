using System;
using System.CodeDom;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.CodeGeneration;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// This class represents an If..Then...Else Logical Descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class IfThenElseLogicalDescriptor : LogicalDescriptor
    {
        #region Ctors
        /// <summary>
        /// Constructor
        /// </summary>
        public IfThenElseLogicalDescriptor()
            : this(null)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public IfThenElseLogicalDescriptor(VerificationDescriptor verification)
            : this(verification, new AutomationStepList(), new AutomationStepList())
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public IfThenElseLogicalDescriptor(VerificationDescriptor verification, AutomationStepList conditionTrue, AutomationStepList conditionFalse)
            : base(verification)
        {
            // Index 1 holds the true branch and index 0 the false branch. This matches
            // GetNextSteps, where a passed verification converts to 1 and a failed one to 0.
            // Swapping these indices would run the wrong branch.
            AddStepsForBranch(1, conditionTrue, "IF ({0})", 0);
            AddStepsForBranch(0, conditionFalse, "ELSE", 1);
        }
        #endregion

        /// <summary>
        /// Friendly description for this object.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // A null verification gives "IF ()".
                return string.Format("IF ({0})", Verification == null ? string.Empty : Verification.FriendlyDescription);
            }
        }

        /// <summary>
        /// Depending on current branch, get the next branch of statements to execute.
        /// </summary>
        /// <param name="result">Result of verification of the associated verification descriptor.</param>
        /// <param name="branchTaken">Which branch was taken, true or false?</param>
        /// <returns>AutomationStepList of next steps in that branch to execute.</returns>
        public override AutomationStepList GetNextSteps(ArtOfTest.Common.Design.Extensibility.IVerificationResult result, DescriptorValueStore dataStore, out int branchTaken)
        {
            // Convert.ToInt32 maps true to 1 and false to 0, selecting the branch stored at that
            // index.
            branchTaken = Convert.ToInt32(result.Passed);
            return GetStepsForBranch(branchTaken);
        }

        /// <summary>
        /// If/Else has 2 branches.
        /// </summary>
        public override int NumberOfBranches
        {
            // The count must match the two branches added in the constructor.
            get { return 2; }
        }

        /// <summary>
        /// IsLoop
        /// </summary>
        public override bool IsLoop { get { return false; } }
    }
}
