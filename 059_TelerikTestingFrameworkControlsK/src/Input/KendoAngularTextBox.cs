/*
 * Wraps an Angular text box and binds its underlying input element for the inherited text members.
 * Both the match expression and the input lookup depend on whether TelerikComponentsVersion is
 * below 10000.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Input
{
    public class KendoAngularTextBox : KendoAngularInput
    {
        public KendoAngularTextBox()
        {
        }

        public KendoAngularTextBox(Element element) : base(element)
        {
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                if ((int)TelerikComponentsVersion<10000)
                {
                    inputElement = Find.ByExpression<HtmlInputControl>(KendoAngularInputConstants.TextBoxInputFindExpression);
                }
                else
                {
                    // From version 10000 on, R32021TextBoxFindExpression can match an input
                    // element itself, so such an element is used directly. Otherwise the input is
                    // searched for inside it. The tag comparison ignores case.
                    if (e.TagName.Equals("input", StringComparison.OrdinalIgnoreCase))
                    {
                        inputElement = e.As<HtmlInputControl>();
                    }
                    else
                        inputElement = Find.ByExpression<HtmlInputControl>(KendoAngularInputConstants.R32021TextBoxInputFindExpression);
                }
            }
        }

        protected override void InitializeMatchExpression()
        {
            // Below 10000 a kendo-textbox tag is matched. Otherwise the match is any non-span
            // element whose class contains k-textbox, excluding Blazor and container elements.
            if ((int)TelerikComponentsVersion < 10000)
            {
                matchExpression = new HtmlFindExpression(KendoAngularInputConstants.TextBoxFindExpression);
            }
            else
            {
                matchExpression = new HtmlFindExpression(KendoAngularInputConstants.R32021TextBoxFindExpression);
            }
        }
    }
}
