/*
 * Lazily finds sections that follow the previous section with a continuous break even though their
 * page orientation or page size differs from it. The first section is never returned because
 * nothing precedes it.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Utils
{
    internal static class SectionBreakHelper
    {
        internal static IEnumerable<Section> GetSectionsWithInvalidContinuousSectionBreakType(IEnumerable<Section> sections)
        {
            Func<Section, Section, bool> isPageChanged = (s1, s2) => s1.PageOrientation != s2.PageOrientation || s1.PageSize != s2.PageSize;
            Section previousSection = null;
            foreach (Section currentSection in sections)
            {
                // Each section is compared only with the one directly before it in the sequence.
                if (previousSection != null && currentSection.PreviousSectionBreakType == SectionBreakType.Continuous && isPageChanged(previousSection, currentSection))
                {
                    yield return currentSection;
                }
                previousSection = currentSection;
            }
        }
    }
}
