/*
 * Keeps the ordered sequence of find-narrative groups and separators, and flattens them into a
 * find expression. BuildExpression skips separator groups and emits each group's non-empty
 * clauses, putting "|" between groups. CleanUp drops empty groups and redundant separators, so the
 * list does not hold separators that add nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class NarrativeContainerList : ObservableCollection<FindNarrativeContainerControl>
    {
        #region Constructor(s)

        public NarrativeContainerList()
        { }

        #endregion
        #region Public Methods

        /// <summary>
        /// For [A, separator, B], the result is A's clauses, then "|", then B's clauses. A "|"
        /// follows every non-separator group except the item that is last in the whole collection.
        /// </summary>
        public string[] BuildExpression()
        {
            List<string> expSet = new List<string>();
            List<FindNarrativeContainerControl> modifiedNarratives = new List<FindNarrativeContainerControl>();

            foreach (FindNarrativeContainerControl group in this)
            {
                if (group.IsSeparator == false)
                {
                    modifiedNarratives.Add(group);
                }
            }

            string sentence;
            foreach (FindNarrativeContainerControl group in modifiedNarratives)
            {
                foreach (SentenceControl control in group.FindSentences)
                {
                    sentence = control.FindClauseSentence.FindClause.Clause;
                    if (string.IsNullOrEmpty(sentence) == false)
                    {
                        expSet.Add(sentence);
                    }
                }

                if (this.Last() != group)
                {
                    expSet.Add("|");
                }
            }
            return expSet.ToArray();
        }

        public void AddNarrativeSeparator()
        {
            FindNarrativeContainerControl separatorControl = new FindNarrativeContainerControl(true);
            this.Add(separatorControl);
        }

        /// <summary>
        /// Removal is collected first and applied afterwards, because changing the collection
        /// inside its own foreach throws InvalidOperationException.
        /// </summary>
        public void CleanUp()
        {
            List<FindNarrativeContainerControl> itemsToRemoveList = new List<FindNarrativeContainerControl>();
            foreach (FindNarrativeContainerControl group in this)
            {
                if (group.FindSentences.Count == 0)
                {
                    itemsToRemoveList.Add(group);
                }
            }
            foreach (FindNarrativeContainerControl group in itemsToRemoveList)
            {
                this.Remove(group);
            }
            itemsToRemoveList.Clear();

            // The second pass drops a separator that is directly followed by another separator,
            // and drops a separator that ends the list. For example, [A, sep, sep, B, sep] becomes
            // [A, sep, B].
            foreach (FindNarrativeContainerControl group in this)
            {
                if (group.IsSeparator && this.Last() != group && this[this.IndexOf(group) + 1].IsSeparator)
                {
                    itemsToRemoveList.Add(group);
                }
                else if (group.IsSeparator && this.Last() == group)
                {
                    itemsToRemoveList.Add(group);
                }
            }
            foreach (FindNarrativeContainerControl group in itemsToRemoveList)
            {
                this.Remove(group);
            }
        }


        #endregion

    }
}
