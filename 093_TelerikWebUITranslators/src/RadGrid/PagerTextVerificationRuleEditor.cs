/*
 * Provides the rule editor for checking a RadGrid pager's display text: a fixed label, a
 * comparison mode picker and a text editor pre-filled from the live pager. InitParams must run
 * first, because it creates both editors and needs the element to read the pager's current text.
 * SaveDescriptor copies the text, the mode and the pager target key into the descriptor.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
#region Namespaces

using System;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;

#endregion
    [CLSCompliant(false)]
    public class PagerTextVerificationRuleEditor : RuleEditor<PagerDisplayTextComparisonVerificationDescriptor>
    {
        RuleParameterEditor<string> textEditor = null;
        StringCompareParameter compareType = null;

        public override string ElementTargetsKey
        {
            get
            {
                return "RadGridPager";
            }
        }

        public override void InitDescriptor(PagerDisplayTextComparisonVerificationDescriptor descriptor)
        {
            textEditor.SelectedValue = descriptor.DisplayText;
            compareType.SelectedValue = descriptor.CompareType;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            var parameter1 = new StaticStringParameter("Pager Display Text");
            compareType = new StringCompareParameter();
            RadGridPagerHtmlControl pager = element.As<RadGridPagerHtmlControl>();
            // Reads the pager text from the page once, when the editor is built, and passes it as
            // both of the first two arguments.
            textEditor = new RuleParameterEditor<string>(pager.PagerDisplayText, pager.PagerDisplayText, true);
            return new IRuleParameter[] { parameter1, compareType, textEditor };
        }

        public override void SaveDescriptor(ref PagerDisplayTextComparisonVerificationDescriptor descriptor)
        {
            descriptor.ControlName = ElementTargetsKey;
            descriptor.DisplayText = textEditor.SelectedValue;
            descriptor.CompareType = compareType.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // Only the comparison mode is required here; the text editor is not checked.
            if (compareType.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }
    }
}
