namespace Telerik.WebAii.Controls.Html.Constants
{
    /// <summary>
    /// Defines if the date is missing day or month
    /// </summary>
    public enum IncompleteDate
    {
        /// <summary>
        /// The date is missing day
        /// </summary>
        MissingDay,
        /// <summary>
        /// The date is missing month
        /// </summary>
        MissingMonth
    }
}
