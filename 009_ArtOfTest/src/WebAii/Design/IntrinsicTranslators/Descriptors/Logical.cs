/*
 * Defines two single-branch loop descriptors for the design extensibility model: a loop that runs
 * a set number of times and a WHILE loop driven by a condition. Each one stores its body steps as
 * branch 0 at construction. When asked for the next steps, each returns that branch while the
 * verification result passes. Once the result fails, each returns null with branchTaken set to -1.
 * The count loop builds its own LoopCountVerificationDescriptor and passes the iteration number to
 * it whenever LoopCurrent is set.
 */
using System;
using ArtOfTest.Common.Design.ProjectModel;
using AOTDesignExtensibility = ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
        #region Loop-Based Branch

      

        /// <summary>
        /// Logical Descriptor of LOOP
        /// </summary>
        [Serializable]
        [DataContractAttribute(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
        public class LoopLogicalDescriptor : AOTDesignExtensibility.LogicalDescriptor
        {
            /// <summary>
            /// The default constructor supplies the count verification and an empty body, and
            /// UserEditableVerification returns false, so the verification is always this fixed
            /// count check.
            /// </summary>
            public LoopLogicalDescriptor()
                : this(new LoopCountVerificationDescriptor(), new AutomationStepList())
            { }

            LoopLogicalDescriptor(AOTDesignExtensibility.VerificationDescriptor verification, AutomationStepList conditionTrue)
                : base(verification)
            {
             

                // Branch 0 is the only branch, which matches NumberOfBranches returning 1.
                AddStepsForBranch(0, conditionTrue, "LOOP ({0}) Times", 0);

                
            }
            
            public override string FriendlyDescription
            {
                get { 
                    // LoopCurrent counts from zero, so adding 1 gives the number a user reads; for
                    // example, LoopCurrent 2 shows "LOOP (3) Time".
                    return string.Format("LOOP ({0}) Time", LoopCurrent+1);
                }
            }

            public override AutomationStepList GetNextSteps(IVerificationResult result, DescriptorValueStore dataStore, out int branchTaken)
            {
                
                // A pass selects branch 0 and runs the body again; a fail sets -1 and returns
                // null, which ends the loop.
                branchTaken = result.Passed ? 0 : -1;
                // based on the provided result, which Action Descriptor should come next?
                if (result.Passed)
                {
                    return GetStepsForBranch(branchTaken);
                }
                return null;
            }

            public override int NumberOfBranches
            {
                get { return 1; }
            }

            public override bool IsLoop
            {
                get
                {
                    return true;
                }
            }

            public override bool UserEditableVerification
            {
                get
                {
                    return false;
                }
            }

            public override int LoopCurrent
            {
                get
                {
                    return base.LoopCurrent;
                }
                // The setter requires Verification to be a LoopCountVerificationDescriptor and
                // updates its actual count before storing the value in the base.
                set
                {
                    (Verification as LoopCountVerificationDescriptor).SetActualCount(value);
                    base.LoopCurrent = value;
                }
            }
           
        }

        /// <summary>
        /// Logical Descriptor of WHILE loop
        /// </summary>
        [Serializable]
        [DataContractAttribute(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
        public class WhileLoopLogicalDescriptor : AOTDesignExtensibility.LogicalDescriptor
        {
            /// <summary>
            /// A WHILE loop can start without a condition, so Verification may be null here until
            /// one is assigned.
            /// </summary>
            public WhileLoopLogicalDescriptor()
                : this(null)
            { }

            public WhileLoopLogicalDescriptor(AOTDesignExtensibility.VerificationDescriptor verification)
                : this(verification, new AutomationStepList())
            { }

            public WhileLoopLogicalDescriptor(AOTDesignExtensibility.VerificationDescriptor verification, AutomationStepList conditionTrue)
                : base(verification)
            {
                AddStepsForBranch(0, conditionTrue, "WHILE ({0})", 0);
                
            }
            
            public override string FriendlyDescription
            {
                get
                {
                    // With no condition the text reads "WHILE ()" rather than throwing on the null
                    // Verification.
                    if(Verification == null)
                    {
                        return  string.Format("WHILE ({0})", string.Empty);
                    }
                    else
                    { 
                        return  string.Format("WHILE ({0})", Verification.FriendlyDescription);
                    }
                }
            }

            /// <summary>
            /// This follows the same contract as the count loop: each passing result repeats branch
            /// 0, and the first failing result returns null with branchTaken set to -1.
            /// </summary>
            public override AutomationStepList GetNextSteps(IVerificationResult result, DescriptorValueStore dataStore, out int branchTaken)
            {
                
                branchTaken = result.Passed ? 0 : -1;
                // based on the provided result, which Action Descriptor should come next?
                if (result.Passed)
                {
                    return GetStepsForBranch(branchTaken);
                }
                return null;
            }

            public override int NumberOfBranches
            {
                get { return 1; }
            }

            /// <summary>
            /// The true value marks this descriptor as repeating, like the count loop, rather than
            /// as a one-time branch.
            /// </summary>
            public override bool IsLoop
            {
                get {
                    return true;
                }
            }

        }
        #endregion

    
}
