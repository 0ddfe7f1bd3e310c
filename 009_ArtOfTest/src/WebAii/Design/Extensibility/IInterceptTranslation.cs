using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Designer and Execution engine extensions
    /// will implement this interface to register
    /// as interceptors
    /// </summary>
    [CLSCompliant(false)]
    public interface IInterceptTranslation
    {
        /// <summary>
        /// This method will be called by the Designer
        /// each time a recorded action is to be Translated
        /// to its coded equivalent
        /// </summary>
        /// <param name="existingDescriptor">AutomationDescriptor</param>
        /// <param name="stopTranslation">True if the translation is to be stopped and replaced by what is in the descriptor</param>
        void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation); 
    }
}
