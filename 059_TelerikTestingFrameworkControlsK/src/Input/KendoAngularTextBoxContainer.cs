/*
 * Wraps a kendo-textbox-container element, binding its inner input for the inherited text members
 * and its label for LabelValue.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Input
{
    public class KendoAngularTextBoxContainer : KendoAngularInput
    {
        /// <summary>
        /// The label that is describing the textbox
        /// </summary>
        private HtmlContainerControl inputLabel;

        public KendoAngularTextBoxContainer()
        {
        }

        public KendoAngularTextBoxContainer(Element element) : base(element)
        {
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // The input is first sought with R32021TextBoxInputFindExpression. If that finds
                // nothing, the fallback looks for an input whose class is k-textbox, and if both
                // fail, inputElement stays null.
                inputElement = Find.ByExpression<HtmlInputText>(KendoAngularInputConstants.R32021TextBoxInputFindExpression);
                if (inputElement == null)
                {
                    inputElement = Find.ByExpression<HtmlInputText>("tagname=input", "class=k-textbox");
                }
                // Matches a label tag whose class contains k-label.
                inputLabel = Find.ByExpression<HtmlContainerControl>(KendoAngularInputConstants.LabelFindExpression);
            }
        }

        public string LabelValue
        {
            get
            {
                // Returns the label's TextContent, or an empty string when no label was found or
                // its content is null.
                return inputLabel?.TextContent ?? string.Empty;
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(KendoAngularInputConstants.R32021TextBoxContainerFindExpression);
        }
    }
}
