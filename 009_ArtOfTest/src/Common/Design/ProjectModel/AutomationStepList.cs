using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Newtonsoft.Json;

namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// This class represents a collection of <see cref="AutomationStepBase">AutomationStepBase</see> objects.  This collection is data bindable
    /// as well.
    /// </summary>
    [Serializable]
    [CollectionDataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0", ItemName = "AutomationStep")]
    [JsonArray]
    public class AutomationStepList : BindingList<AutomationStepBase>
    {
        /// <summary>
        /// Enables or disables the SelectionTriggerFlag.
        /// </summary>
        public bool DisableSelectionTrigger { get; set; }

        /// <summary>
        /// This field will be used to insert steps.
        /// </summary>
        [NonSerialized]
        private AutomationStepBase _insertAfter;

        public AutomationStepList()
        {
            _insertAfter = null;
        }

        /// <summary>
        /// Lazily yields each step, then the steps inside every branch of a logical step, recursing
        /// to any depth, in pre-order.
        /// </summary>
        public IEnumerable<AutomationStepBase> DepthFirstRecursion()
        {
            foreach (AutomationStepBase step in this)
            {
                yield return step;

                LogicalDescriptor logicalProperty = (step.AutoStep) as LogicalDescriptor;
                if (logicalProperty != null)
                {
                    foreach (LogicalBranchData branch in logicalProperty.Branches.Values)
                    {
                        foreach (AutomationStepBase innerStaff in branch.StepList.DepthFirstRecursion())
                        {
                            yield return innerStaff;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method will add a step at the end of the collection and update the collection data
        /// with the test element descriptors.
        /// </summary>
        /// <param name="step"></param>
        public void AddStep(AutomationStepBase step, bool updateReference)
        {
            // In insert-after mode each new step goes right after the anchor and then becomes the
            // anchor itself, so a run of additions keeps its order.
            if (_insertAfter != null)
            {
                // Order is 1-based, so using it as a 0-based index puts the step just after the
                // anchor.
                this.InsertItem(_insertAfter.Order, step, updateReference);
                _insertAfter = step;
            }
            else
            {
                if (updateReference)
                {
                    // Add goes through the protected InsertItem override, which always updates
                    // references.
                    this.Add(step);
                }
                else
                {
                    this.InsertItem(this.Items.Count, step, updateReference);
                }
            }
        }

        public AutomationStepBase InsertAfter
        {
            get { return _insertAfter; }
            set { _insertAfter = value; }
        }

        /// <summary>
        /// This method will remove a step from the collection and update the collection
        /// data with the test element desciptors.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveItem(int index, bool updateReference)
        {
            AutomationStepBase temp = this[index];

            // The anchor is cleared on removal so later additions never use a step that is no
            // longer in the list.
            if (temp == _insertAfter)
            {
                _insertAfter = null;
            }

            if (updateReference)
            {
                // Find and update element references
                UpdateReference(temp, true);
            }

            // Selection trigger is suppressed only around the base removal, so the ListChanged
            // event it raises does not change selection.
            this.DisableSelectionTrigger = true;
            base.RemoveItem(index);
            this.DisableSelectionTrigger = false;

            // Renumbers the steps that moved up, keeping Order equal to index + 1.
            UpdateOrder(index);
        }

        private void UpdateOrder(int at)
        {
            // Renumbers from the given index to the end. When the index is at or past the end,
            // there is nothing to renumber.
            if (at + 1 <= (Items.Count))
            {
                for (int i = at; i <= (Items.Count - 1); i++)
                    Items[i].Order = i + 1;
            }
        }

        public void InsertItem(int index, AutomationStepBase item, bool updateReference)
        {
            // An index past the end is clamped so the item is appended and no exception is thrown.
            if (index > this.Count)
            {
                index = this.Count;
            }

            // Order is set before the base insert so ListChanged handlers already see the right
            // value.
            item.Order = index + 1;
            base.InsertItem(index, item);
            UpdateOrder(index);

            if (updateReference)
            {
                // Find and update element references
                UpdateReference(item, false);
            }
        }

        /// <summary>
        /// This method moves one automation step inside the collection.
        /// </summary>
        /// <param name="currentIndex">The current index of the step.</param>
        /// <param name="newIndex">The new index of the step.</param>
        public void Move(int currentIndex, int newIndex)
        {
            // Indexes past the end are ignored without any error, the same as negative ones.
            var lastIndex = Count - 1;
            if (newIndex < 0 || currentIndex < 0)
            {
                return;
            }

            if (currentIndex <= lastIndex && newIndex <= lastIndex)
            {
                // Get item to move
                AutomationStepBase item = this[currentIndex];
                // References are not updated, because the step stays in the list and a decrement
                // followed by a merge is not wanted.
                this.RemoveItem(currentIndex, false);
                this.InsertItem(newIndex, item, false);
            }
        }

        /// <summary>
        /// This method is used to find an AutomationStep inside the list given 
        /// an ID hash
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AutomationStepBase FindStepById(string id)
        {
            foreach (AutomationStepBase step in Items)
            {
                // Compares without regard to case. A step with a null Id throws here.
                if (step.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                    return step;
            }
            return null;
        }

        /// <summary>
        /// Finds the step by order.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns></returns>
        internal AutomationStepBase FindStepByOrder(int order)
        {
            foreach (AutomationStepBase step in Items)
            {
                if (step.Order == order)
                    return step;
            }
            return null;
        }

        /// <summary>
        /// This method will invoke the OnListChanged method so
        /// events can be raised for the data binding consumers.
        /// </summary>
        /// <param name="args"></param>
        public void InvokeOnListChanged(ListChangedEventArgs args)
        {
            this.OnListChanged(args);
        }

        protected override void InsertItem(int index, AutomationStepBase item)
        {
            // Inserts coming through the BindingList (Add, Insert, binding sources) always update
            // element references.
            InsertItem(index, item, true);
        }

        /// <summary>
        /// Override implementation of the clearItems event.  This event is called when the collection is cleared and in turn the
        /// step is removed.  We have to override this so the Referenced item can be decremented.
        /// </summary>
        protected override void ClearItems()
        {
            // Removes one at a time from the end so each removal goes through RemoveItem and its
            // reference updates. A base Clear would skip them.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                this.RemoveAt(i);
            }
        }

        /// <summary>
        /// This method will be called when an item is removed from the collection.  This method will
        /// decrement the referenced for the underlying item being removed, therefore, when we are saving/
        /// serializing our data we can make sure we only serialize items that are being used.
        /// </summary>
        /// <param name="index"></param>
        protected override void RemoveItem(int index)
        {
            this.RemoveItem(index, true);
        }

        private void UpdateReference(AutomationStepBase step, bool decrement)
        {
            // Steps that belong to no test have no project, so their references are left
            // unchanged.
            if (step.OwnerTest != null)
            {
                var project = step.OwnerTest.Project;

                foreach (var descriptor in step.AutoStep.ElementDescriptors.Values)
                {
                    if (decrement)
                    {
                        // Each element descriptor is removed from the project on decrement and
                        // merged back in on increment, keeping the project's element list in step
                        // with the steps that use it.
                        project.Elements.Remove(descriptor);  
                    }
                    else
                    {
                        project.Elements.Merge(descriptor.GetBranch(), false);
                    }
                }

                if (decrement)
                {
                    step.DecrementReference();
                }
            }
        }
    }
}
