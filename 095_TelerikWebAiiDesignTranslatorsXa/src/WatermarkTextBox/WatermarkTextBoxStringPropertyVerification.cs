/*
 * Verifies string properties of a RadWatermarkTextBox: the entered Text and the WaterMark.
 * Descriptions map to the paths "Text" and "WaterMark", and "text" is the default sentence
 * description. GetValueByProperty reads the live string for the chosen path. The two quick tasks
 * returned here build this descriptor with those same paths, and WatermarkTextBoxTranslator lists
 * it among its verifications.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.WatermarkTextBox
{
    /// <summary>
    /// RadWatermarkTextBox string property verification implementation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "WatermarkTextBoxStringPropertyVerification")]
    [Sentence("WatermarkTextBox Text", "{PropertyDescription}{Comparison}{Value}")]
    public class WatermarkTextBoxStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        /// <summary>
        /// Parameterless form supplies only the "radwatermarktextbox" tag and the
        /// IRadWatermarkTextBox type.
        /// </summary>
        public WatermarkTextBoxStringPropertyVerification()
            : base("radwatermarktextbox", typeof(IRadWatermarkTextBox))
        {
        }

        public WatermarkTextBoxStringPropertyVerification(FrameworkElement element, object value, 
            string propertyName, string propertyDescription)
            : base("radwatermarktextbox", element, value, 
            typeof(IRadWatermarkTextBox), propertyName, propertyDescription)
        {
        }
        #endregion


        #region Functions
        //Methods

        /// <summary>
        /// GetQuickTasks.
        /// </summary>
        /// <returns></returns>
        public IQuickTask[] GetQuickTasks()
        {
            // One quick task for each path handled in GetValueByProperty.
            return new IQuickTask[]
            {
                new WatermarkTextBoxTextQuickTask(),
                new WatermarkTextBoxWaterMarkQuickTask() 
            };
        }

        /// <summary>
        /// InitializeDescriptionPropertyReference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {                        
            // Each value must equal a case label below; choosing "text" resolves to "Text".
            DescriptionPropertyReference["text"] = "Text";
            // The key "watermart" resolves to the path "WaterMark".
            DescriptionPropertyReference["watermart"] = "WaterMark";
        }

        /// <summary>
        /// InitializeDefaultSentenceLoadParameters
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Default description "text" is a key defined above, so the default sentence reads the
            // Text property.
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        /// <summary>
        /// Returns the string for the given path, which may itself be null or empty if the control
        /// holds no text.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Cast at call time, so the string reflects what the box currently holds.
            IRadWatermarkTextBox targetObj = ControlElement.CastAs<IRadWatermarkTextBox>();

            #region RadWatermarkTextBox Properties

            switch (name)
            {
                case "Text":
                    return targetObj.Text;

                case "WaterMark":
                    return targetObj.WaterMark;
                
            }
            #endregion

            // Any other path, including a description key passed by mistake, throws.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }
}
