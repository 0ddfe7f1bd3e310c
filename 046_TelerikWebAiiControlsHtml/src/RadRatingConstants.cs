using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helper methods for finding RadRating DOM elements on the page.
    /// </summary>
    public static class RatingConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the rating in the Html.MetaData hashtable.
        /// </summary>
        public const string KeyRating = "RadRating";

        /// <summary>
        /// Main CSS class of the rating control. It has the same text as KeyRating, the metadata
        /// key.
        /// </summary>
        public const string CssRating = "RadRating";

    }

    /// <summary>
    /// Defines the interactivity modes of RadRating
    /// </summary>
    public enum RatingPrecision
    {
        /// <summary>
        /// Interaction over items
        /// </summary>
        Item,
        /// <summary>
        /// Interaction over half of items
        /// </summary>
        Half,
        /// <summary>
        /// Interaction is exact
        /// </summary>
        Exact
    }

    /// <summary>
    /// Defines the selection modes of RadRating
    /// </summary>
    public enum RatingSelectionMode
    {
        /// <summary>
        /// Selection is with single selection item
        /// </summary>
        Single, 
        /// <summary>
        /// Selection is continuious from the first to the selected item
        /// </summary>
        Continuous
    }
}
