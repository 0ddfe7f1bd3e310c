/*
 * Builds a chain of highlight records for a matched element and for the ancestor matches that its
 * translator declares as parents. Subclasses supply the element hash and the client rectangle.
 * GetParentHighlights first records the locator element, then climbs the element tree, looking
 * each ancestor up by hash in a dictionary the caller supplies. An ancestor counts only if its
 * translator type is listed in the current translator's ParentLocators. Each accepted ancestor
 * becomes the Parent of the previous record, and the climb resumes from it. HighlightInfo holds
 * each record and can re-resolve its element against a recording surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    abstract class HighlightStrategy
    {
        #region Properties

        /// <summary>
        /// Keys produced here are looked up directly in matchLookup, so they must be computed the
        /// same way as that dictionary's keys.
        /// </summary>
        public abstract int GetElementHashCode(ITargetElement element, Object context);
        public abstract System.Drawing.Rectangle GetClientRectangle(ITargetElement element);

        /// <summary>
        /// Identify parent highlights if any
        /// </summary>
        public virtual System.Collections.Generic.IList<HighlightInfo> GetParentHighlights(
            ArtOfTest.Common.Design.Translation.TranslatorMatch match,
            Object context,
            System.Collections.Generic.Dictionary<int, ArtOfTest.Common.Design.Translation.TranslatorMatch> matchLookup)
        {
            // The first entry is the locator element itself. Any later entries are ancestor
            // matches, ordered upward.
            List<HighlightInfo> hInfo = new List<HighlightInfo>();
            System.Drawing.Rectangle r = GetClientRectangle(match.LocatorElement);

            // add locator highlight
            hInfo.Add(
                new HighlightInfo(
                    match.LocatorElement, r, match
                    ));

            // seek incremental parent match
            DetectParentHighlighting(match, context, hInfo, matchLookup);

            // The list always holds at least the locator highlight, even when no parent is found.
            return hInfo;
        }

        #endregion

        #region DetectParentHighlighting

        /// <summary>
        /// The outer loop adds one chain link per pass. The inner loop climbs ancestors until one
        /// qualifies. The walk ends when the current translator lists no parent locators, or when
        /// the climb reaches the root without finding a match.
        /// </summary>
        private void DetectParentHighlighting(
            ArtOfTest.Common.Design.Translation.TranslatorMatch match,
            Object frame,
            List<HighlightInfo> highlights,
            Dictionary<int, ArtOfTest.Common.Design.Translation.TranslatorMatch> matchLookup)
        {
            while (match != null)
            {
                // if we have no parent locator defintion, stop. 
                if (match.Translator.ParentLocators.Length == 0)
                    break;

                // The search starts at the direct parent of the locator, never at the locator
                // element itself.
                ITargetElement parent = match.LocatorElement.GetParent();
                bool parentFound = false;
                while (parent != null && !parentFound)
                {
                    int pCode = GetElementHashCode(parent, frame);
                    // try to find parent match
                    if (matchLookup.ContainsKey(pCode))
                    {
                        ArtOfTest.Common.Design.Translation.TranslatorMatch pMatch = matchLookup[pCode];
                        // found

                        foreach (Type parentLocatorType in match.Translator.ParentLocators)
                        {
                            // The comparison uses exact type equality, so a subclass of a listed
                            // locator type is not accepted.
                            if (pMatch.Translator.GetType() == parentLocatorType)
                            {
                                System.Drawing.Rectangle r = GetClientRectangle(pMatch.LocatorElement);
                                // add locator highlight
                                HighlightInfo hpInfo = new HighlightInfo(
                                    pMatch.LocatorElement, r, pMatch
                                    );

                                // The last entry is the current match's highlight, so this links
                                // child to parent. With locator A, parent match B and grandparent
                                // match C, the list becomes [A, B, C], with A.Parent = B and
                                // B.Parent = C.
                                System.Linq.Enumerable.Last(highlights).Parent = hpInfo;
                                highlights.Add(hpInfo);
                                // The next pass uses B's own ParentLocators and starts climbing
                                // from B's locator element.
                                match = pMatch;
                                parentFound = true;
                                break;
                            }
                        }

                        // An ancestor that is in the lookup but has an unlisted translator type is
                        // skipped, and the search continues higher.
                        if (!parentFound)
                            parent = parent.GetParent();
                    }
                    else
                    {
                        parent = parent.GetParent();
                    }
                }

                if (!parentFound)
                    break;
            }
        }

        #endregion
    }

    class HighlightInfo
    {
        private ITargetElement _element;
        public System.Drawing.Rectangle Rectangle;
        public System.Drawing.Point MouseLocation;
        public ArtOfTest.Common.Design.Translation.TranslatorMatch Match;
        public HighlightInfo Parent;
        public System.Windows.UIElement Visual;
        public Object Tag;

        #region Constructor

        public HighlightInfo(
            ITargetElement e,
            System.Drawing.Rectangle r,
            ArtOfTest.Common.Design.Translation.TranslatorMatch m)
        {
            this._element = e;
            this.Rectangle = r;
            this.Match = m;
        }

        #endregion

        public ITargetElement Element
        {
            get
            {
                return this._element;
            }
        }

        /// <summary>
        /// Leaves the element unchanged if it already has both a Host and a ParsedElement, or if
        /// its technology is neither Web nor Desktop.
        /// </summary>
        public void Initialize(IRecordingSurface surface)
        {

            if (_element == null)
            {
                TraceInfo.Uncategorized.WriteLine("HighlightInfo::Initialize, ELEMENT IS NULL!");
                return;
            }

            if (_element.Host == null || _element.ParsedElement == null)
            {
                if (_element.TechnologyType == TechnologyType.Web)
                {
                    // A web element is re-resolved by hit-testing the surface at the record's
                    // mouse location.
                    this._element = surface.GetElementFromPoint(GetMouseLocation());
                }
                else if (_element.TechnologyType == TechnologyType.Desktop)
                {
                    this._element = surface.InitializeProxy(_element);
                }
            }
        }

        private System.Drawing.Point GetMouseLocation()
        {
            // Point.Empty is (0,0), which is treated as unset. A rectangle at (100,50) then yields
            // (101,51), one pixel inside its top-left corner. A real mouse position of (0,0) is
            // handled the same way.
            if (this.MouseLocation == System.Drawing.Point.Empty)
            {
                return this.Rectangle.Location + new System.Drawing.Size(1, 1);
            }
            return this.MouseLocation;
        }
    }
}
