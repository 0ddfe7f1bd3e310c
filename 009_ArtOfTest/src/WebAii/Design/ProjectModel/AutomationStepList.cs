namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using System.ComponentModel;

    /// <summary>
    /// Special list that controls the addition or removal of steps updating the reference to commands and elements.
    /// </summary>
    [CollectionDataContract(Namespace = "http://canvas.example/schemas/WebAiiDesignCanvas/1.0.0")]
    [Serializable]
    public class AutomationStepList : BindingList<AutomationStep>
    {
        public AutomationStepList()
            : base()
        {
        }

        /// <summary>
        /// Adds a new step to the list.
        /// </summary>
        /// <param name="step"></param>
        /// <param name="updateReference"></param>
        public void AddStep(AutomationStep step, bool updateReference)
        {
            // Add goes through the overridden InsertItem, which always updates references, so the
            // flag-free path is only taken here when references must be left alone.
            if (updateReference)
                this.Add(step);
            else
                InsertItem(this.Items.Count, step, updateReference);
        }

        /// <summary>
        /// RemovesA step from the list and updates the references to descriptors and commands.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="updateReference"></param>
        public void RemoveItem(int index, bool updateReference)
        {
            // The step is read before removal because the base call drops it from the list and
            // UpdateReference still needs its descriptors and owner test.
            AutomationStep step = this[index];

            //Check if we need to remove or update references
            if (updateReference)
                UpdateReference(step, true);

            // Remove the step
            base.RemoveItem(index);
            
            //Update the order
            UpdateOrder(index);
        }

        /// <summary>
        /// Updates the order starting at a given point to the end of list.
        /// </summary>
        /// <param name="at"></param>
        private void UpdateOrder(int at)
        {
            // Order is one-based: the step at index i gets Order i + 1, so after removing index 1
            // from [1,2,3] the last step becomes Order 2.
            if (at + 1 <= this.Items.Count)
            {
                for (int i = at; i <= this.Items.Count - 1; i++)
                {
                    this.Items[i].Order = i + 1;
                }
            }
        }

        /// <summary>
        /// Insert a new command while offering options to have it update references to dom state as well.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        /// <param name="updateReference"></param>
        public void InsertItem(int index, AutomationStep item, bool updateReference)
        {
            // Setting Order before the base insert lets list-change listeners see the final value;
            // UpdateOrder then renumbers this item and every later one.
            item.Order = index + 1;
            base.InsertItem(index, item);
            UpdateOrder(index);

            if (updateReference)
                UpdateReference(item, false);
        }

        // Mechanism used to be able to move items up and down on the list
        //
        public void Move(int currentIndex, int newIndex)
        {
            // Only the upper bound is checked, so a negative currentIndex other than -1 still
            // reaches the indexer.
            int max = this.Count - 1;
            // An index of -1 is treated as "no target" and leaves the list unchanged.
            if (newIndex == -1)
                return;

            if (currentIndex <= max && newIndex <= max)
            {
                AutomationStep step = this[currentIndex];
                // Remove and reinsert pass false so a move never drops descriptors, DOM state or
                // image state from the project.
                this.RemoveItem(currentIndex, false);
                // newIndex is applied to the already shortened list, so moving from 0 to 2 in a
                // list of three puts the step last.
                this.InsertItem(newIndex, step, false);
            }
        }

        public AutomationStep FindStepById(string id)
        {
            foreach (AutomationStep step in this.Items)
            {
                // Step ids are matched without regard to case.
                if (step.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                    return step;
            }
            return null;
        }

        public void InvokeOnListChanged(ListChangedEventArgs args)
        {
            base.OnListChanged(args);
        }

        #region Override methods
        protected override void InsertItem(int index, AutomationStep item)
        {
            // Every insert made through the BindingList API, including Add, merges the step's
            // descriptors into the project.
            InsertItem(index, item, true);
        }

        protected override void ClearItems()
        {
            // Removing from the end backwards keeps each remaining index valid and makes each
            // UpdateOrder call a no-op, while still releasing references step by step.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                this.RemoveAt(i);
            }
        }

        protected override void RemoveItem(int index)
        {
            RemoveItem(index, true);
        }

        #endregion


        /// <summary>
        /// Updates the references of the descriptors to and from the commands.
        /// </summary>
        /// <param name="step"></param>
        /// <param name="decrement"></param>
        private void UpdateReference(AutomationStep step, bool decrement)
        {
            // Steps not yet attached to a test have no project, so nothing is merged or removed
            // for them.
            if (step.OwnerTest != null)
            {
                Project proj = step.OwnerTest.Project;

                // Remove the descriptors of this step from the project,
                // or merge them into it.
                //
                foreach (ElementDescriptor descriptor in 
                    step.AutoStep.ElementDescriptors.Values)
                {
                    // Removal takes out each descriptor itself; insertion merges the descriptor's
                    // whole branch so its ancestors exist in the project too.
                    if (decrement)
                        proj.Elements.Remove(descriptor);
                    else
                        proj.Elements.Merge(descriptor.GetBranch());
                }

                // remove image and dom states
                if (decrement)
                {
                    // DOM and image snapshots belong to the step and are discarded only when it is
                    // removed with reference updates.
                    step.RemoveDomState();
                    step.RemoveImageState();
                }
            }
        }
    }
}
