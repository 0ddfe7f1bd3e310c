/*
 * Numbers every step of a test depth-first from 1, including the steps inside the branches of
 * logical steps. It keeps two maps, so a step's runtime id can be turned into its number and a
 * number turned back into the step. The constructor does all the work through Trace; the lookups
 * only read. Between two consecutive branches of one logical step the numbering skips one value,
 * so orders are not always contiguous.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Getting the result of execution from utility, the step reference table
    /// of each individual step is not availabe anymore! The only prop this
    /// method gives us is the id and the order (position in the steps list).
    /// </summary>
    internal class StepsTracer
    {
        /// <summary>
        /// Runtime id to order; Dictionary.Add throws if two steps share a runtime id or if two
        /// steps receive the same order.
        /// </summary>
        private Dictionary<Guid, int> stepsIdOrderDict;

        /// <summary>
        /// key = order
        /// </summary>
        private Dictionary<int, AutomationStep> stepsDictionary;

        private Test currentTest;

        internal StepsTracer(Test test)
        {
            Trace(test);
        }

        protected void Trace(Test test)
        {
            currentTest = test;
            stepsIdOrderDict = new Dictionary<Guid, int>();
            stepsDictionary = new Dictionary<int, AutomationStep>();

            // Example: A, B (logical, branch 1 = [c], branch 2 = [d, e]) and F give A=1, B=2, c=3,
            // d=5, e=6, F=7; 4 is skipped by the increment after branch 1, and the decrement after
            // the loop cancels the increment after the last branch.
            int cntr = 1;
            foreach (AutomationStep step in currentTest.Steps)
            {
                stepsIdOrderDict.Add(step.RunTimeId, cntr);
                stepsDictionary.Add(cntr, step);
                cntr++;
                if (step.AutoStep is LogicalDescriptor)
                {
                    foreach (LogicalBranchData branchData in
                        (step.AutoStep as LogicalDescriptor).Branches.
                        Values.OrderBy(w => w.Order))
                    {
                        RecurseBranches(branchData, ref cntr);
                        cntr++;
                    }
                    cntr--;
                }
            }
        }

        /// <summary>
        /// Returns 0 for an unknown id, which cannot be mistaken for a real order because numbering
        /// starts at 1.
        /// </summary>
        internal int GetOrder(Guid id)
        {
            int order = 0;
            stepsIdOrderDict.TryGetValue(id, out order);
            return order;
        }

        /// <summary>
        /// Returns null for an order that was skipped or is out of range.
        /// </summary>
        internal AutomationStep GetStepByOrder(int order)
        {
            AutomationStep step = null;
            stepsDictionary.TryGetValue(order, out step);
            return step;
        }

        /// <summary>
        /// Shares the ref counter with Trace, so nested logical steps continue one numbering
        /// sequence.
        /// </summary>
        private void RecurseBranches(LogicalBranchData bd, ref int orderCounter)
        {
            foreach (AutomationStep step in bd.StepList)
            {
                stepsIdOrderDict.Add(step.RunTimeId, orderCounter);
                stepsDictionary.Add(orderCounter, step);
                orderCounter++;
                if (step.AutoStep is LogicalDescriptor)
                {
                    // We need to order our branches by their order dude!
                    foreach (LogicalBranchData branchData in
                        (step.AutoStep as LogicalDescriptor).Branches.
                        Values.OrderBy(w => w.Order))
                    {
                        RecurseBranches(branchData, ref orderCounter);
                        orderCounter++;
                    }
                    orderCounter--;
                }
            }
        }
    }
}
