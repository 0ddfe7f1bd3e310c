using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Translation;
using System.CodeDom;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// This interface is used to extend web Translators and provide a conversion between the currently used proprietary Translators and the new type of extensible translators.
    /// </summary>
	internal interface IFindParamGenerator
	{
        /// <summary>
        /// Returns a proper Find param from an element. Allows the locator to be in complete control about whats used as unique locator attributes for its controls.
        /// </summary>
        ArtOfTest.WebAii.ObjectModel.FindParam BuildFindParam(Element element, out string key);

        /// <summary>
        /// The current scheme in effect for this translator.
        /// </summary>
        ArtOfTest.WebAii.Design.Translation.IdentificationOptionsScheme Scheme { get; set; }
	}

    /// <summary>
    /// Optinoall interface to be inherited from by any "parameter" in extension objects. (E.g. UICue/Verification/Task)
    /// </summary>
    public interface ICodeParameter
    {
        /// <summary>
        /// Must be implemented to return an Expression equaivalent to the parameter.
        /// </summary>
        CodeExpression ToCode();
    }
}
