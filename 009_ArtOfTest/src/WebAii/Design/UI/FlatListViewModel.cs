/*
 * Flattens a selection of step view models into one observable list, dropping nulls and any step
 * that IsParentInList reports against the rest of the selection, then sorting by descending
 * CurrentOrder. Read-only properties summarize the selection, such as whether the steps are
 * adjacent in one container or whether there is a single step of a given kind. Tri-state flag
 * properties read as 1, 0 or -1 and write one value to every step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <summary>
	/// Represents a data structure that encapsulates a list of StepViewModel objects that
	/// will be flattened so that parent and child relationships are lost.
	/// </summary>
	public class FlatListViewModel: ObservableCollection<StepViewModel>
	{
		public FlatListViewModel(ObservableCollection<object> items)
		{
			List<StepViewModel> list = new List<StepViewModel>();
			// Items that are not StepViewModel become null through the `as` cast, and AddList
			// later skips those nulls.
			foreach (object itm in items)	//this can come from the clipboard
				list.Add(itm as StepViewModel);

			AddList(list);
		}

		public FlatListViewModel(StepViewModel step)
			: this(new ObservableCollection<object>(){ step })
		{ }

		public FlatListViewModel(List<StepViewModel> steps)
		{
			AddList(steps);
		}

		private void AddList(List<StepViewModel> list)
		{
			// Nulls sort last and the other steps sort by descending CurrentOrder, because s2 is
			// compared to s1; orders 3, 7, 5 become 7, 5, 3.
			list.Sort((s1, s2) => s1 == null ? (s2 == null ? 0 : 1) : s2 == null ? -1 : s2.CurrentOrder.CompareTo(s1.CurrentOrder));
			list.ForEach(s =>
			{
				// The check runs against the full sorted list, including steps that are themselves
				// skipped.
				if (s != null && !s.IsParentInList(list))
                    Add(s);
			});
		}

        public bool AreStepsContiguous
        {
            get
            {
                var prevStep = this.FirstOrDefault();
                
                // An empty list yields false, while a single step yields true because the loop has
                // nothing to check.
                bool contiguous = prevStep != null;

                // TakeWhile ends the walk at the first failed comparison, so later steps are never
                // compared.
                foreach (var currentStep in this.Skip(1).TakeWhile(s => contiguous))
                {
                    contiguous &= currentStep.Container.Equals(prevStep.Container);
                    // Because of the descending sort, each next step must sit exactly one index
                    // before the previous one in the same container; indices 5, 4, 3 pass, while
                    // 5, 3 fails.
                    contiguous &= currentStep.Container.IndexOf(currentStep) == prevStep.Container.IndexOf(prevStep) - 1;
                    prevStep = currentStep;
                }

                return contiguous;
            }
        }

        public bool SingleSelection
        {
            get
            {
                return Count == 1;
            }
        }

        public bool SingleSelectionIsVerification
        {
            get
            {
                return SingleSelection && AllStepsAreVerifications;                
            }
        }
        
        public bool SingleSelectionIsNavigateTo
        {
            get 
            {
                // The short-circuit on SingleSelection guarantees this[0] exists before it is
                // read.
                return SingleSelection && (this[0].AutomationStep.AutoStep is NavigateToActionDescriptor);
            }
        }

        public bool SingleSelectionIsPrimaryBranch
        {
            get
            {
                return SingleSelection && this[0].StepViewModelType == StepViewModelType.PrimaryBranch;
            }
        }

        public bool AllStepsAreVerifications
        {
            get
            {
                return this.All(step => step.AutomationStep.AutoStep is VerificationDescriptor);
            }
        }

        public bool ShouldShowCreateTestAsStepSeparator
        {
            get
            {                
                // This reduces to AllStepsAreVerifications or AreStepsContiguous.
                return (!AllStepsAreVerifications && AreStepsContiguous) || AllStepsAreVerifications;
            }
        }

        public bool AnyStepCanSetAsVerification
        {
            get { return this.Any(step => step.CanSetAsVerification); }
        }

        public bool AnyStepCanSetAsExtraction
        {
            get { return this.Any(step => step.CanSetAsExtraction); }
        }

        public bool AnyStepCanSetAsWait
        {
            get { return this.Any(step => step.CanSetAsWait); }
        }

        public int Enabled
        {
            // Returns 1 when all steps are enabled, 0 when none are, and -1 when they are mixed;
            // an empty list returns 1 because 0 equals Count.
            get { int count = this.Count(s => s.Enabled);
                if (count == this.Count)
                    return 1;
                if (count == 0)
                    return 0;
                return -1;
            }
            set
            {
                // Convert.ToBoolean maps any non-zero value, including the mixed value -1, to
                // true, so every step becomes enabled.
                foreach (StepViewModel step in this.Items)
                    step.Enabled = Convert.ToBoolean(value);
            }
        }

        public int ContinueOnFailure
        {
            // This uses the same 1, 0, -1 encoding as Enabled, and the setter also treats -1 as
            // true.
            get { int count = this.Count(s => s.ContinueOnFailure);
            
            if (count == this.Count)
                return 1;
            if (count == 0)
                return 0;
            return -1;
            }
            set
            {
                foreach (StepViewModel step in this.Items)
                    step.ContinueOnFailure = Convert.ToBoolean(value);
            }
        }

        public int BreakOnExecution
        {
            // This uses the same 1, 0, -1 encoding and setter behavior as Enabled.
            get { int count = this.Count(s => s.BreakOnExecution);
                if (count == this.Count)
                    return 1;
                if (count == 0)
                    return 0;
                return -1;
            }
            set
            {
                foreach (StepViewModel step in this.Items)
                    step.BreakOnExecution= Convert.ToBoolean(value);
            }
        }
    }
}
