using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <remarks>
	/// Wraps	An ObservableCollection`1 that represents the children of a StepViewModel.
	///			AutomationStepList that represents the AutomationSteps.
	/// </remarks>
	public class ListViewModel : ObservableCollection<StepViewModel>, IDisposable
	{
		private AutomationStepList _stepList;

		private StepViewModel _parent;

		private int _totalNumberChildren;

        private Test _test;

		public ListViewModel(AutomationStepList stepList, Test test)
			: this(stepList, null, test)
		{ }

        /// <summary>
        /// A null parent marks the root list. Only the root list gets the trailing blank step of a
        /// manual test.
        /// </summary>
        private ListViewModel(AutomationStepList stepList, StepViewModel parent, Test test)
		{
            _test = test;
			_parent = parent;
			_stepList = stepList ?? new AutomationStepList();
            // Subscribes to the test so the blank step can follow IsManual. Dispose removes the
            // handler.
            _test.PropertyChanged += OnTestPropertyChanged;

            foreach (AutomationStep step in _stepList)
            {
                // Steps loaded from the list get their owner test, project and owner step set
                // before their view models are built.
                step.AutoStep.OwnerTest = _test;
                step.AutoStep.OwnerTest.Project = Orchestrator.Current.Project;
                step.AutoStep.OwnerStep = step;

                // Passes false because these steps are already in _stepList. Inserting them again
                // would duplicate them.
                AddStep(step, false);
            }

            if (_test.IsManual && parent == null)
                AddStepViewModel(new StepViewModel(this));
        }

        public int TotalNumberChildren
        {
            get
            {return _totalNumberChildren;}
        }

		public StepViewModel Parent
		{ get { return _parent; } }

		public AutomationStepList StepList
		{
			get
			{
				return _stepList;
			}
			internal set
			{
				// Clears the data model and then appends each new step to both models. Items
				// already in the view are not removed here.
				_stepList.Clear();
				foreach (AutomationStep s in value)
					AddStep(s, true);
			}
		}

		/// <summary>
		/// For each item in this Collection, return it then do a depth search
		/// on its items and return them as well, if the item has any.
		/// </summary>
		public IEnumerable<StepViewModel> DepthFirstRecursion()
		{
			foreach (StepViewModel rootItem in this)
			{
				yield return rootItem;

				if (rootItem.Items != null)
					foreach (StepViewModel childItem in rootItem.Items.DepthFirstRecursion())
						yield return childItem;
			}
		}

		/// <summary>
		/// Remove the StepViewModel object residing at position viewIdx and its associated
		/// ReferenceStep or ScriptStepBase in the data model.
		/// </summary>
		/// <param name="dataIdx">Index of the item in the data model</param>
		/// <param name="viewIdx">Index of the item in the view model</param>
		public List<StepViewModel> ExtractStep(int dataIdx, int viewIdx, bool updateReference)
		{
			List<StepViewModel> r = new List<StepViewModel>();

			// Dependent branches of a primary branch are removed from the view first so they stay
			// grouped with it in the result.
			StepViewModel vmstep = this[viewIdx];

			//Remove logical dependent branchs if any
			//NOTE: We have this hack to bring them back and to prevent any error during the ExecutingSteps.
			//      There is some index/procId stuff that needs to be revised in the code
			if (vmstep.StepViewModelType == StepViewModelType.PrimaryBranch)
				foreach (var kvp in vmstep.DependentBranches.OrderBy(b => b.Key.Order))
                {
                    if (kvp.Key.Visible)
                    {
                        this.Remove(kvp.Value);
                        r.Add(kvp.Value);
                    }
                }

			//Remove the step from the data model, unless it's a DependentBranch (these are 
            //already removed from data model).
            if (vmstep.StepViewModelType != StepViewModelType.DependentBranch)
                _stepList.RemoveItem(dataIdx, updateReference); //updateReference if using this function to replace step
            else
                vmstep.BranchData.Visible = false;

			//Remove the visible item in the View Model
			this.Remove(vmstep);
			// The primary step goes first and the list is then reversed, so the caller gets the
			// branches followed by the primary step last.
			r.Insert(0, vmstep); //the removed logical branches visible/invisible will get put back in the place where the primary one was removed

			//Update the total count in parent steps, since there is now one less step
			UpdateTotalNumberChildren();

            r.Reverse();
			return r;
		}

		public void RemoveStep(int dataIdx, int viewIdx)
		{
			ExtractStep(dataIdx, viewIdx, true);
		}

		/// <summary>
		/// The view index and data index can differ because dependent branches and the blank step
		/// appear only in the view.
		/// </summary>
		public StepViewModel AddExistingStep(StepViewModel step, int dataIdx, int viewIdx)
		{
			//Check to insert it into the data model if it's not a logical branch without if condition. 
            //DependentBranches are already part of the data model.
			if (step.StepViewModelType != StepViewModelType.DependentBranch)
				_stepList.InsertItem(dataIdx, step.AutomationStep, false);    //Never updates reference because it only inserts. No replacements

			this.Insert(viewIdx, step);
			// Container is reset because the step may come from another list.
			step.Container = this;

			UpdateTotalNumberChildren();
			return step;
		}

		public StepViewModel AddStep(AutomationStep step, bool updateDataModel)
		{
			return AddStep(step, _stepList.Count, this.Count, updateDataModel);
		}

		public StepViewModel AddStep(AutomationStep step, int dataIdx, int viewIdx)
		{
			return AddStep(step, dataIdx, viewIdx, true);
		}

		internal StepViewModel AddStep(AutomationStep step, int dataIdx, int viewIdx, bool updateDataModel)
		{
			// Inserts at dataIdx without updating references, because this only inserts and never
			// replaces.
			if (updateDataModel)
				_stepList.InsertItem(dataIdx, step, false); //Never update reference because it's inserting at the end when adding new library items

			StepViewModel stepVM;

            //Backwards compatibility with old tests that did not have set the Logical Descriptor owner 
            //and that we need to set the owner of the tests involved in the If Conditions
			if (step.AutoStep is LogicalDescriptor)
			{
				LogicalDescriptor logicalDescriptor = step.AutoStep as LogicalDescriptor;
                
				if(logicalDescriptor.Verification != null)
				{
				    logicalDescriptor.Verification.OwnerTest = step.OwnerTest;
				    logicalDescriptor.Verification.OwnerStep = step;
				}

				// The branch with the lowest Order is the primary one. First() throws if the
				// descriptor has no branches.
				var branches = logicalDescriptor.Branches.Values.OrderBy(w => w.Order);
				var primaryBranch = branches.First();
				var dependentBranches = branches.Skip(1);

				stepVM = new StepViewModel(this, step, dependentBranches, primaryBranch);
				
				//Recursively populate all items steps
				stepVM.Items = new ListViewModel(primaryBranch.StepList, stepVM, _test);
                // viewIdx is incremented after each insert so the visible dependent branches
                // follow the primary one in order.
                this.Insert(viewIdx++, stepVM);

				// Hidden dependent branches get no view model and are not added to
				// DependentBranches.
				foreach (var dependentBranch in dependentBranches.Where(b => b.Visible))
				{
					StepViewModel depVM = new StepViewModel(this, step, stepVM, dependentBranch);
					depVM.Items = new ListViewModel(dependentBranch.StepList, depVM, _test);
                    this.Insert(viewIdx++, depVM);

					stepVM.DependentBranches[dependentBranch] = depVM;
				}
			}
			else
			{
				stepVM = new StepViewModel(this, step, (LogicalBranchData)null);

                // The step is routed through AddStepViewModel when viewIdx is past the end or when
                // a manual test holds only its blank step, so the blank step stays last.
                if (this.Count < viewIdx || _test.IsManual && this.Count == 1) //Test.IsManual && this.Count == 1 a new manual test
					AddStepViewModel(stepVM);
				else
                    this.Insert(viewIdx, stepVM);
			}

			UpdateTotalNumberChildren();

			return stepVM;
		}

		public void AddStepViewModel(StepViewModel stepViewModel)
		{
			// Keeps the blank step last by inserting before it when it is present.
			if (this.Count > 0 && this.Items[this.Count - 1].IsEmptyStep)
				this.Insert(this.Count - 1, stepViewModel);
			else
				this.Add(stepViewModel);
		}

		/// <summary>
		/// Renumbers Order for the whole subtree, then counts direct items plus each child's own
		/// total. The recount then moves up through the parent's container so ancestor totals stay
		/// current.
		/// </summary>
		private void UpdateTotalNumberChildren()
		{
			int child = this.Count;
            UpdateOrder(0);

			foreach (StepViewModel step in this.Items)
				if (step.Items != null)
					child += step.Items.TotalNumberChildren;

			_totalNumberChildren = child;

			if (_parent != null)
                _parent.Container.UpdateTotalNumberChildren();
		}

        private void UpdateOrder(int order)
        {
            for (int i = order; i < this.Count; i++)
            {
                this[i].Order = i;
                
                if (this[i].Items != null)
                    this[i].Items.UpdateOrder(0);
            }
        }

		void OnTestPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Adds or removes the trailing blank step when the test switches between manual and
			// automated. This handler is attached to every list, not only the root.
			if (e.PropertyName == "IsManual")
			{
				if (_test.IsManual)
					AddStepViewModel(new StepViewModel(this));
				else if (this.Items.Count > 0 && this.Items[this.Items.Count - 1].IsEmptyStep)
					this.RemoveAt(this.Items.Count - 1);
			}
		}

        public void Dispose()
        {
            if (_test != null)
                _test.PropertyChanged -= OnTestPropertyChanged;
            
            // Disposes child view models so nested lists detach their handlers too.
            foreach (StepViewModel step in Items)
                step.Dispose();
        }
    }
}
