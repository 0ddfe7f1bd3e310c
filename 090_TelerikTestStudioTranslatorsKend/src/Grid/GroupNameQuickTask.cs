/*
 * Offers a quick check of a Kendo grid group's name. Initialize reads the group's text and index
 * from the element, DisplayMessage shows them as "[index] Group name is text", and GetTask puts
 * both into a group verification descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;


namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    public class GroupNameQuickTask : KendoUIQuickTask
    {
        private string text;
        private int index;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("[{0}] Group name is {1}", this.index, this.text);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            KendoGridGroup groupcontrol = ControlElement.As<KendoGridGroup>();
            text = groupcontrol.GroupText;
            index = groupcontrol.GroupIndex;
            
            // A null or empty group text makes Initialize report false; the index is not checked.
            return !string.IsNullOrEmpty(text);
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUIGridGroupVerificationDescriptor(ControlElement, this.text, this.index);
        }
    }
}
