using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.ComponentModel.Design;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design.Extensibility;
using WindowsForms = System.Windows.Forms;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;


namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{
    /// <summary>
    /// A descriptor object responsible of recording RadNumericUpDown SetTextAction.
    /// This descriptor set the text of the RadNumericUpDown Control with a given text.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadNumericUpDownSetTextAction")]
    public class NumericSetTextAction : RadControlSetTextActionDescriptor
    {
        /// <summary>
        /// All set-text behaviour comes from the base descriptor. The tag and type tie it to
        /// RadNumericUpDown. typedText is the recorded keystrokes, and textContent is the resulting
        /// text.
        /// </summary>
        public NumericSetTextAction(ArtOfTest.WebAii.Silverlight.FrameworkElement target, string typedText, string textContent)
            : base("radnumericupdown", typeof(Telerik.WebAii.Controls.Xaml.IRadNumericUpDown), target, typedText, textContent)
        { }
    }
}
