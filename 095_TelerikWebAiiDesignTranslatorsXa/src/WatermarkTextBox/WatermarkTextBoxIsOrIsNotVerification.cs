/*
 * Verifies whether a RadWatermarkTextBox's watermark is or is not visible. The sentence word
 * "visible" maps to IsWatermarkVisible, which is also the default for both the IsOrIsNot and
 * description parameters. When a sentence loads against a live element without a set
 * ControlDescription, a description is built from the box's current Text. GetValueByProperty
 * returns the live IsWatermarkVisible bool.
 */
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.WatermarkTextBox
{
    [System.Serializable]
    [DataContract(Name = "WatermarkTextBoxIsOrIsNotVerification")]
    [Sentence("Watermark State", "item{ControlDescription}{IsOrIsNot}{PropertyDescription}")]
    public class WatermarkTextBoxIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public WatermarkTextBoxIsOrIsNotVerification() : base("radwatermarktextbox", typeof(IRadWatermarkTextBox)) { }

        /// <summary>
        /// Takes a description start and a state description in addition to the element, value and
        /// property name, and passes both to the base constructor.
        /// </summary>
        public WatermarkTextBoxIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string stateDescription)
            : base("radwatermarktextbox", element, value, typeof(IRadWatermarkTextBox), propertyName, descriptionStart, stateDescription)
        { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsWatermarkVisibleQuickTask() };
        }

        public override void OnSentenceLoad(Sentence context)
        {
            
            // The base runs first so that its parameter handling finishes before the control
            // description check below.
            base.OnSentenceLoad(context);
            // Only fills ControlDescription when a live element is available and the user has not
            // set one, so a saved description is not overwritten.
            if (context.HasLiveDescriptor && !context.Params["ControlDescription"].IsSet)
            {
                // Example: a box whose Text is "Name" yields 'Name's Watermark visibility'.
                string controlDescription = string.Format("'{0}'s Watermark visibility'", ControlElement.CastAs<IRadWatermarkTextBox>().Text);
                context.Params["ControlDescription"].Value = controlDescription;
                // Kept on the descriptor as well as in the sentence parameter so both hold the
                // same text.
                this.ControlDescription = controlDescription;
            }
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default for IsOrIsNot is the property name itself rather than a yes/no word.
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsWatermarkVisible";
            DefaultSentenceLoadParameters["PropertyDescription"] = "visible";
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The word "visible" in the sentence maps to "IsWatermarkVisible", the same property
            // the quick task checks.
            DescriptionPropertyReference["visible"] = "IsWatermarkVisible";
        }

        protected override object GetValueByProperty(string name)
        {
            // Cast on each call, so the watermark state is read at verification time.
            IRadWatermarkTextBox ControlElementLocal = this.ControlElement.CastAs<IRadWatermarkTextBox>();
          
            switch (name)
            {
                case "IsWatermarkVisible":
                    // Returns a bool, compared with the expected state under the chosen is / is
                    // not wording.
                    return ControlElementLocal.IsWatermarkVisible;
            }
            // Thrown for any name other than "IsWatermarkVisible".
            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
