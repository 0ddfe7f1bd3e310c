using System.CodeDom;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Implemented by parameters to convert themselves into CodeDom Expressions for
    /// statement and expression generation.
    /// </summary>
    public interface ICodeParameter
    {
        /// <summary>
        /// Returns the CodeDom expression used for this parameter in generated statements.
        /// </summary>
        CodeExpression ToCode();
    }
}
