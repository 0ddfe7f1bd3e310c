/*
 * Generic holder for steps to add, steps already added, steps to remove and a paste location, all
 * of type T or lists of T.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class PasteData<T>
    {
        public List<T> StepsToAdd;
        public List<T> StepsAdded;
        public List<T> StepsToRemove;
        public T PasteLocation;
        /// <summary>
        /// Parameter order is add, remove, added, location, which differs from the field order, so
        /// callers must match arguments by position with care.
        /// </summary>
        public PasteData(List<T> stepsToAdd, List<T> stepsToRemove, List<T> stepsAdded, T pasteLocation) 
        {
            StepsToRemove = stepsToRemove;
            StepsToAdd = stepsToAdd;
            StepsAdded = stepsAdded;
            PasteLocation = pasteLocation;
        }
    }
}
