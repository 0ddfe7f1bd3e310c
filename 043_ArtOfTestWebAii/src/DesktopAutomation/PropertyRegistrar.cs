/*
 * Keeps one process-wide list of property value extractors, filled once in the static constructor,
 * and answers lookups against it by property name or by position. A property's index is its place
 * in registration order, so GetPropertyIndex and the index-based lookups depend on that order
 * staying fixed. Name lookups scan the list in order and take the first match. The property-name
 * array is cached once after registration and handed out only as copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Grid;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.ExpandCollapse;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Selection;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Table;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Toggle;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Transform;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Value;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Window;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.SelectionItem;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    internal static class PropertyRegistrar
    {
        /// <summary>
        /// Registration order sets each extractor's index; inserting or removing an entry shifts
        /// every later index.
        /// </summary>
        private static List<IPropertyValueExtractor> extractors = new List<IPropertyValueExtractor>();
        /// <summary>
        /// Holds the extractors' property names in the same order as the list; it is filled at the
        /// end of the static constructor.
        /// </summary>
        private static string[] extractorsPropertyNames = new string[0];

        static PropertyRegistrar()
        {
            #region Register standard control properties
            // The fourteen standard properties take indices 0 to 13, from the automation id
            // extractor at 0 to the runtime id extractor at 13.
            extractors.Add(new AutomationIdExtractor());
            extractors.Add(new ClassNameExtractor());
            extractors.Add(new ControlTypeExtractor());
            extractors.Add(new ControlTypeNameExtractor());
            extractors.Add(new EnabledExtractor());
            extractors.Add(new FrameworkIdExtractor());
            extractors.Add(new HasKeyboardFocusExtractor());
            extractors.Add(new HelpTextExtractor());
            extractors.Add(new IsInvokePatternAvailableExtractor());
            extractors.Add(new IsKeyboardFocusableExtractor());
            extractors.Add(new LocalizedControlTypeExtractor());
            extractors.Add(new NameExtractor());
            extractors.Add(new ProcessIdExtractor());
            extractors.Add(new RuntimeIdExtractor());
            #endregion

            #region Register pattern properties
            // The pattern properties start at index 14; these 49 entries bring the total to 63.
            extractors.Add(new ExpandCollapseStateExtractor());
            extractors.Add(new IsExpandCollapsePatternAvailableExtractor());
            extractors.Add(new GridColumnCountExtractor());
            extractors.Add(new GridRowCountExtractor());
            extractors.Add(new IsGridPatternAvailableExtractor());
            extractors.Add(new IsLegacyIAccessiblePatternAvailableExtractor());
            extractors.Add(new LegacyIAccessibleChildIdExtractor());
            extractors.Add(new LegacyIAccessibleDefaultActionExtractor());
            extractors.Add(new LegacyIAccessibleDescriptionExtractor());
            extractors.Add(new LegacyIAccessibleHelpExtractor());
            extractors.Add(new LegacyIAccessibleKeyboardShortcutExtractor());
            extractors.Add(new LegacyIAccessibleNameExtractor());
            extractors.Add(new LegacyIAccessibleRoleExtractor());
            extractors.Add(new LegacyIAccessibleStateExtractor());
            extractors.Add(new LegacyIAccessibleValueExtractor());
            extractors.Add(new IsRangeValuePatternAvailableExtractor());
            extractors.Add(new RangeValueIsReadOnlyExtractor());
            extractors.Add(new RangeValueLargeChangeExtractor());
            extractors.Add(new RangeValueMaximumExtractor());
            extractors.Add(new RangeValueMinimumExtractor());
            extractors.Add(new RangeValueSmallChangeExtractor());
            extractors.Add(new RangeValueValueExtractor());
            extractors.Add(new IsSelectionPatternAvailableExtractor());
            extractors.Add(new SelectionCanSelectMultipleExtractor());
            extractors.Add(new SelectionIsSelectionRequiredExtractor());
            extractors.Add(new SelectionSelectionExtractor());
            extractors.Add(new IsSelectionItemPatternAvailableExtractor());
            extractors.Add(new SelectionItemIsSelectedExtractor());
            extractors.Add(new SelectionItemSelectionContainerExtractor());
            extractors.Add(new IsTablePatternAvailableExtractor());
            extractors.Add(new TableColumnHeadersExtractor());
            extractors.Add(new TableRowHeadersExtractor());
            extractors.Add(new TableRowOrColumnMajorExtractor());
            extractors.Add(new IsTogglePatternAvailableExtractor());
            extractors.Add(new ToggleStateExtractor());
            extractors.Add(new IsTransformPatternAvailableExtractor());
            extractors.Add(new TransformCanMoveExtractor());
            extractors.Add(new TransformCanResizeExtractor());
            extractors.Add(new TransformCanRotateExtractor());
            extractors.Add(new IsValuePatternAvailableExtractor());
            extractors.Add(new ValueIsReadOnlyExtractor());
            extractors.Add(new ValueValueExtractor());
            extractors.Add(new IsWindowPatternAvailableExtractor());
            extractors.Add(new WindowCanMaximizeExtractor());
            extractors.Add(new WindowCanMinimizeExtractor());
            extractors.Add(new WindowInteractionStateExtractor());
            extractors.Add(new WindowIsModalExtractor());
            extractors.Add(new WindowIsTopmostExtractor());
            extractors.Add(new WindowVisualStateExtractor());
            #endregion

            // Built after every Add, so the cached names line up index for index with the list.
            extractorsPropertyNames = extractors.Select(e => e.PropertyName).ToArray();
        }

        /// <summary>
        /// Returns the value from the first extractor whose name matches. Exceptions thrown by that
        /// extractor reach the caller, and a name with no match raises
        /// UnsupportedPropertyException.
        /// </summary>
        public static string GetPropertyValue(string property, DesktopElement element)
        {
            foreach (IPropertyValueExtractor extractor in extractors)
            {
                // OrdinalIgnoreCase compares character codes without culture rules and ignores
                // case.
                if (string.Compare(extractor.PropertyName, property, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return extractor.ExtractValue(element);
                }
            }

            throw new UnsupportedPropertyException(property);
        }

        /// <summary>
        /// The index is read outside the try, so an index outside 0 to Count-1 still throws from
        /// ElementAt. Any failure inside the extractor is swallowed and yields null.
        /// </summary>
        public static string GetPropertyValue(int propertyIndex, DesktopElement element)
        {
            IPropertyValueExtractor extractor = extractors.ElementAt(propertyIndex);

            try
            {
                return extractor.ExtractValue(element);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same positional lookup, so a valid index here names the property that
        /// GetPropertyValue(int) reads.
        /// </summary>
        public static string GetPropertyName(int propertyIndex)
        {
            IPropertyValueExtractor extractor = extractors.ElementAt(propertyIndex);

            return extractor.PropertyName;
        }

        /// <summary>
        /// Compares with ==, which is case-sensitive, unlike the name overload of GetPropertyValue.
        /// A name that differs only in case gives -1 here but still resolves there. If names
        /// repeat, the first registered one wins, and -1 means nothing matched.
        /// </summary>
        public static int GetPropertyIndex(string propetyName)
        {
            int i = 0;

            foreach(IPropertyValueExtractor extractor in extractors)
            {
                if(extractor.PropertyName == propetyName)
                {
                    return i;
                }

                i++;
            }

            return -1;
        }

        /// <summary>
        /// With the registrations above this is 63, one more than the highest valid index.
        /// </summary>
        public static int GetPropertyCount()
        {
            return extractors.Count;
        }

        /// <summary>
        /// Returns a fresh copy, so a caller that changes the array cannot alter the cached names.
        /// </summary>
        public static string[] GetAllRegisteredPropertyNames()
        {
            return extractorsPropertyNames.ToArray();
        }
    }
}
