/*
 * Holds the filter keys, the class prefix of the control, and class names for its divs, anchors,
 * text box and apply area. It also declares an enum that tells an expression from a group.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadFilter Constants

    public static class FilterConstants
    {
        public const string FilterKey = "RadFilter";
        public const string FilterItemKey = "RadFilterItem";      

        /// <summary>
        /// Ends with an underscore, like the CssRadDataForm and CssRadListView prefixes.
        /// </summary>
        public const string CssRadFilter = "RadFilter_";

        // divs
        public const string CssDeleteButtonDiv = "rfTools";
        public const string CssTextBox = "rfText";

        // anchors
        public const string CssFieldAnchor = "rfField";
        public const string CssExpressionAnchor = "rfExp";
        public const string CssDeleteAnchor = "rfDel";
        public const string CssAddExpressionAnchor = "rfAddExp";
        public const string CssAddGroupAnchor = "rfAddGr";        
        public const string CssOperatorAnchor = "rfOper";
        public const string CssFilterButton = "rfButton";

        // filter area
        public const string CssFilterButtonDiv = "rfApply";
        /// <summary>
        /// These are the div classes inside a filter item: its left part and its container.
        /// </summary>
        public const string CssFilterItemLeftDiv = "rfLeft";
        public const string CssFilterItemDivContainer = "rfDiv";
    }

    #endregion

    #region enumeration types

    /// <summary>
    /// Expression is 0 and Group is 1, in declaration order.
    /// </summary>
    public enum FilterItemType
    {
        /// <summary>
        /// Represents a filter expression
        /// </summary>
        Expression,

        /// <summary>
        /// Represents a grouping of filter expressions
        /// </summary>
        Group
    }

    #endregion
}
