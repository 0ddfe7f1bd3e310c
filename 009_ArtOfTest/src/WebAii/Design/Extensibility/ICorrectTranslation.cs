using System.ComponentModel;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Designer and Execution Engine extensions can
    /// implement this interface to register as
    /// method/event interceptors
    /// </summary>
    public interface ICorrectTranslation
    {
        /// <summary>
        /// This method is called before a translation is performed to give you an
        /// opportunity to examine better translations.
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        bool Correct(AutomationDescriptor descriptor);
    }
}
