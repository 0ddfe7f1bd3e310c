/*
 * Verifies whether a grid view footer row is visible, using the visibility verification base
 * class. Both "ComputedVisibility" and "Visibility" resolve to the row's ComputedVisibility.
 * GetQuickTasks offers a single FooterRowVisibilityQuickTask. No sentence mapping or default
 * parameters are set here.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    [Serializable]
    [DataContract(Name = "FooterRowVisibilityPropertyVerification")]
    public class FooterRowVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        public FooterRowVisibilityPropertyVerification() : base("gridviewfooterrow", typeof(IGridViewFooterRow)) { }

        public FooterRowVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("gridviewfooterrow", element, value, typeof(IGridViewFooterRow), propertyName, propertyDescription)
        { }

        protected override object GetValueByProperty(string name)
        {
            IGridViewFooterRow ControlElementLocal = this.ControlElement.CastAs<IGridViewFooterRow>();
            switch (name)
            {
                // Both names fall through to the same value, so a verification on "Visibility"
                // checks the computed visibility, not a locally set value.
                case "ComputedVisibility":
                case "Visibility":
                    return ControlElementLocal.ComputedVisibility;
            }
            // Any other property name makes this verification throw.
            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }


        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FooterRowVisibilityQuickTask() };
        }
    }
}
