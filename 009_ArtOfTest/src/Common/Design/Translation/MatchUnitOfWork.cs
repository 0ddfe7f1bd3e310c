using System;

using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Will run a search agains t an element, possibly modifying it to
    /// know the result of whether something can be translated
    /// </summary>
    internal class MatchUnitOfWork
    {
        private ITargetElement _element;
        private TranslatorGroup _group;
        private System.Collections.Generic.Dictionary<int, TranslatorMatch> _matches;

        public MatchUnitOfWork(ITargetElement element, TranslatorGroup group)
        {
            _element = element;
            _group = group;
            _matches = new System.Collections.Generic.Dictionary<int, TranslatorMatch>();
        }

        public void DoWork()
        {
            PerformMatchingOnTree(_element);
        }

        private void PerformMatchingOnTree(ITargetElement element)
        {
            // This tests the root field, not the element parameter. A null element further down
            // the tree is not guarded here.
            if (_element == null)
            {
                return;
            }

            var children = element.GetChildren();

            foreach (ITargetElement child in children)
            {
                // Windows and frames are skipped, together with their whole subtrees.
                if (child.ParsedElement.ParsingType != ParsedElementType.Window && child.ParsedElement.ParsingType != ParsedElementType.Frame)
                {
                    //if the child can be translated, give it a shot
                    IControlLocator translater = _group.MatchTranslator(child, TranslatorSupportTypes.Highlight, true);
                    if (translater != null)
                    {
                        //if theres a match, log the match result, make the HashCode unique as it may
                        // be the same tag, but a different selectionElement
                        int hashCode = child.GetUniqueHashCode();
                        // Only the first match for a given unique hash code is kept.
                        if (!_matches.ContainsKey(hashCode))
                        {
                            _matches.Add(hashCode, new TranslatorMatch(translater, child, child, _group));
                        }
                    }

                    // GetChildren is called a second time here and again inside the recursive
                    // call.
                    if (child.GetChildren().Length > 0)
                    {
                        //recurse
                        PerformMatchingOnTree(child);
                    }
                }
            }
        }

        public System.Collections.Generic.Dictionary<int, TranslatorMatch> Matches
        {
            get { return _matches; }
        }
    }
}
