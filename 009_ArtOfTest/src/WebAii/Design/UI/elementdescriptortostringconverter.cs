using System;
using System.Windows.Data;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Globalization;


namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// This converter takes a control descriptor and converts it into a friendly 
    /// string and this is to be used by combo boxes to show the descriptors.
    /// </summary>
    public class ElementDescriptorToStringConverter : IValueConverter
    {
        /// <summary>
        /// A null or non-descriptor value returns null, so the combo box shows nothing rather than
        /// a label.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ElementDescriptor element = value as ElementDescriptor;
            if (element == null)
            {
                return null;
            }

            // The text after the colon stays empty when the descriptor is not independent and has
            // no find expression info.
            string strIndependent = string.Empty;
            if (element.IsIndependent)
            {
                strIndependent = "# Independent # - " + element.FindExpressionInfo.FriendlyName;
            }
            else if (element.FindExpressionInfo != null)
            {
                strIndependent = element.OwnerStepDescription;
            }

            // Builds "test step: text". For example, test "Folder\Login" with step 3 gives
            // "Folder\Login 3: Click button". A missing owner test leaves the name part blank.
            return string.Format("{0} {1}: {2}", element.OwnerTest?.GetNameIncludingFolder(),
                element.OwnerStepOrder,
                strIndependent);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
