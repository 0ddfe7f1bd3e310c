/*
 * Builds the localized label shown for a break formatting symbol. A section break gets a
 * type-specific name inserted into a general section-break format string, while a page break or
 * column break each uses a single localized string. Any other symbol throws ArgumentException.
 */
using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.DocumentStructure;

namespace Telerik.Windows.Documents.Layout
{
    internal static class BreaksUIHelper
    {
        public static string GetBreakText(FormattingSymbolLayoutBox symbolBox)
        {
            if (symbolBox.IsSectionBreak)
            {
                return GetSectionBreakString(symbolBox);
            }
            else if (symbolBox.IsPageBreak)
            {
                return LocalizationManager.GetString("Documents_RadRichTextBox_PageBreak");
            }
            else if (symbolBox.IsColumnBreak)
            {
                return LocalizationManager.GetString("Documents_RadRichTextBox_ColumnBreak");
            }

            throw new ArgumentException("Argument 'symbolBox' should be page break or section break.");
        }

        /// <summary>
        /// Picks the localized name for the break type and formats it into the section-break
        /// template; a type not listed in the switch throws NotSupportedException.
        /// </summary>
        private static string GetSectionBreakString(FormattingSymbolLayoutBox symbolBox)
        {
            string sectionBreakType;
            SectionBreakType type = GetSectionBreakType(symbolBox);

            switch (type)
            {
                case SectionBreakType.NextPage:
                    sectionBreakType = LocalizationManager.GetString("Documents_RadRichTextBox_SectionBreak_NextPage");
                    break;

                case SectionBreakType.EvenPage:
                    sectionBreakType = LocalizationManager.GetString("Documents_RadRichTextBox_SectionBreak_EvenPage");
                    break;

                case SectionBreakType.OddPage:
                    sectionBreakType = LocalizationManager.GetString("Documents_RadRichTextBox_SectionBreak_OddPage");
                    break;

                case SectionBreakType.Continuous:
                    sectionBreakType = LocalizationManager.GetString("Documents_RadRichTextBox_SectionBreak_Continuous");
                    break;

                default:
                    throw new NotSupportedException("Unsupported line break type.");
            }

            string result = string.Format(LocalizationManager.GetString("Documents_RadRichTextBox_SectionBreak"), sectionBreakType);
            return result;
        }

        /// <summary>
        /// Reads the break type as PreviousSectionBreakType of the next section box at the same
        /// level as the symbol's grandparent; when there is no such section box, NextPage is
        /// returned.
        /// </summary>
        private static SectionBreakType GetSectionBreakType(FormattingSymbolLayoutBox symbolBox)
        {
            SectionLayoutBox nextSection = DocumentStructureCollection.GetNextSiblingForDocumentElementOnSameLevel(symbolBox.Parent.Parent, null) as SectionLayoutBox;
            SectionBreakType type = SectionBreakType.NextPage;
            if (nextSection != null)
            {
                type = nextSection.AssociatedSection.PreviousSectionBreakType;
            }

            return type;
        }
    }
}
