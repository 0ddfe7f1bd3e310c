namespace ArtOfTest.Common
{
    /// <summary>
    /// The element of the design-time elements tree that a find expression stands for (the
    /// designer's find expression element implements it).
    /// </summary>
    public interface IFindExpressionElement
    {
    }

    /// <summary>
    /// Makes the element that a find expression stands for, so that a coded step's find expression
    /// can be resolved back to its element (ElementContainer's Factory).
    /// </summary>
    public interface IFindExpressionFactory
    {
        IFindExpressionElement Create(IFindExpression expr);
    }
}
