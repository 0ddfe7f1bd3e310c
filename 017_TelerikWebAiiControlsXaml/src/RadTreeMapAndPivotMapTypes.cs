namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Enumerates the available RadTreeMap/RadPivotMap Types.
    /// </summary>
    public enum RadTreeMapAndPivotMapTypes
    {
        /// <summary>
        /// RadTreeMap - Key
        /// </summary>
        radtreemap,
        /// <summary>
        /// RadPivotMap - Key
        /// </summary>
        radpivotmap
    }
}
