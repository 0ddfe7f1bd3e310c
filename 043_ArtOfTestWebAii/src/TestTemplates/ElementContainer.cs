using ArtOfTest.Common;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base of the generated element containers (a window, a page): gets its elements by find
    /// expression, waiting for them unless asked not to.
    /// </summary>
    /// <typeparam name="TElement">The element kind the container holds.</typeparam>
    /// <typeparam name="TFindExpression">The find expression kind that locates them.</typeparam>
    public abstract class ElementContainer<TElement, TFindExpression>
        where TElement : class
        where TFindExpression : IFindExpression
    {
        /// <summary>
        /// Makes the element that a find expression stands for; the execution engine sets it before
        /// it runs a coded step.
        /// </summary>
        public static IFindExpressionFactory Factory { get; set; }

        /// <summary>
        /// Gets the element, waiting for it with the container's default timeout.
        /// </summary>
        public abstract TElement Get(TFindExpression expr);

        /// <summary>
        /// Gets the element; with waitOnElement the search goes on up to timeout milliseconds.
        /// </summary>
        public TElement Get(TFindExpression expr, bool waitOnElement, int timeout)
        {
            return GetElement(expr, waitOnElement, timeout);
        }

        protected abstract TElement GetElement(TFindExpression expr, bool waitOnElement, int timeout);
    }
}
