namespace Telerik.Windows.Data.Expressions
{
    /// <summary>
    /// Options of the expression builders.
    /// </summary>
    internal class ExpressionBuilderOptions
    {
        public ExpressionBuilderOptions()
        {
            this.LiftMemberAccessToNull = true;
        }

        /// <summary>
        /// When true, a null step of a member path yields the default value instead of throwing.
        /// </summary>
        public bool LiftMemberAccessToNull { get; set; }
    }
}
