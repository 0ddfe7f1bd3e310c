namespace Telerik.WebAii.Controls.Html
{
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Helper methods for locating RadGrid elements.
    /// </summary>
    public static class GridHelper
    {
        /// <summary>
        /// Checks if the given element is a group Expand/Collapse button.
        /// </summary>
        /// <param name="element">Element to check.</param>
        /// <param name="actionType">The action the button performs.</param>
        /// <returns>True if the element is an Expand/Collapse button.</returns>
        public static bool IsExpandCollapseButton(Element element, out GridGroupExpandCollapseActionType actionType)
        {
            string cssClass = element.CssClassAttributeValue;
            actionType = GridGroupExpandCollapseActionType.Expand;

            // Only input elements whose class is exactly rgExpand or rgCollapse qualify; extra
            // classes make the check fail.
            if (element.ElementType == ElementType.Input)
            {
                if (cssClass.Equals("rgExpand") || cssClass.Equals("rgCollapse"))
                {
                    actionType = cssClass.Equals("rgExpand") ? GridGroupExpandCollapseActionType.Expand : GridGroupExpandCollapseActionType.Collapse;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if the given element is a group Expand/Collapse button of the Mobile version of the RadGrid.
        /// </summary>
        /// <param name="element">Element to check.</param>
        /// <param name="actionType">The action the button performs.</param>
        /// <returns>True if the element is an Expand/Collapse button.</returns>
        public static bool IsExpandCollapseButtonMobile(Element element, out GridGroupExpandCollapseActionType actionType)
        {
            string cssClass = element.CssClassAttributeValue;
            actionType = GridGroupExpandCollapseActionType.Expand;

            // Unlike the desktop check, a substring match is used, so buttons that carry more
            // classes also qualify.
            if (element.TagName == "button" || element.ElementType == ElementType.Input)
            {
                if (cssClass.Contains("rgExpand") || cssClass.Contains("rgCollapse"))
                {
                    actionType = cssClass.Contains("rgExpand") ? GridGroupExpandCollapseActionType.Expand : GridGroupExpandCollapseActionType.Collapse;
                    return true;
                }
            }

            return false;
        }
    }
}
