/*
 * Creates caret instances for callers that depend on ICaretFactory.
 */
namespace Telerik.Windows.Documents.UI
{
    internal class CaretFactory : ICaretFactory
    {
        #region ICaretFactory Members

        public Caret CreateCaret()
        {
            return new Caret();
        }

        #endregion
    }
}
