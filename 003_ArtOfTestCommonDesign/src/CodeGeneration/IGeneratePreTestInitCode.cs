using System;
using System.CodeDom;

namespace ArtOfTest.Common.Design.CodeGeneration
{
    /// <summary>
    /// Allows code generation of codedom statement expression for
    /// generation of test method codedom 
    /// </summary>
    public interface IGeneratePreTestInitCode
    {
        /// <summary>
        /// Returns the statements to place into initialization test method code 
        /// </summary>
        /// <param name="testMethod"></param>
        void ToCodeInit(CodeMemberMethod testMethod);
    }

    /// <summary>
    /// Allows code generation of codedom statement expression for
    /// generation of test method codedom 
    /// </summary>
    public interface IGeneratePreTestInitCodeOnce
    {
        /// <summary>
        /// Returns the statements to place into initialization test method code 
        /// </summary>
        /// <param name="alreadyGenerated">A collection of initializor types already added to the global
        /// initialization method</param>
        /// <param name="testMethod">method to inject code into</param>
        void ToCodeInitOnce(System.Collections.ObjectModel.ReadOnlyCollection<Type> alreadyGenerated, CodeMemberMethod testMethod);
    }
}
