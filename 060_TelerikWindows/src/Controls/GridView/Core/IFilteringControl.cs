namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A column's filtering control of one's own (the design UI's result status filter): prepared with the column whose
    /// rows it filters, and active while its filter hides rows.
    /// </summary>
    public interface IFilteringControl
    {
        void Prepare(GridViewColumn column);

        bool IsActive { get; set; }
    }
}
