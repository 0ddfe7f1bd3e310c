using System;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.WatermarkTextBox
{
    /// <summary>
    /// RadWatermarkTextBox SetText Action
    /// </summary>
    [Serializable]
    [DataContract(Name = "WatermarkTextBoxSetTextAction")]
    public class WatermarkTextBoxSetTextAction : RadControlSetTextActionDescriptor
    {
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="target"></param>
        /// <param name="typedText"></param>
        /// <param name="textContent"></param>
        public WatermarkTextBoxSetTextAction(FrameworkElement target, string typedText, string textContent)
            : base("radwatermarktextbox", typeof(IRadWatermarkTextBox), target, typedText, textContent)
        {

        }

        #endregion        
    }
}
