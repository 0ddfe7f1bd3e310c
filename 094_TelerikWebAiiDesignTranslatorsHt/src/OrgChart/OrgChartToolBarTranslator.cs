/*
 * Finds org chart toolbars in a page and turns clicks on their drill buttons into
 * OrgChartDrillDownActionDescriptor steps. A clicked button's title attribute decides the action
 * type. The position of its parent list item becomes the index that playback uses to click the
 * button again. Titles other than the three known ones are not translated, and the translator
 * provides no verifications or extra control actions.
 */
using System;


using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;



using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    public class OrgChartToolBarTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {

        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first access and then cached in findExpressions. The single expression
                // matches a div whose class contains rocToolbar.
                if (findExpressions == null)
                {
                    HtmlFindExpression fe = new HtmlFindExpression(new string[] { 
                        "class=~rocToolbar", "tagname=div"});

                    findExpressions = new HtmlFindExpression[] { fe };
                }

                return findExpressions;
            }
        }
        private IFindExpression[] findExpressions;

        public override Type ControlType
        {
            get { return typeof(RadOrgChartToolBar); }
        }

        public override bool TranslateCommand(Element translatorLocatorElement,
            HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element capturedElement = (Element)command.Element;
            // The clicked element's parent is treated as a list item, and its sibling tag index is
            // stored so the descriptor can find the button again.
            int index = capturedElement.Parent.As<HtmlListItem>().BaseElement.AbsoluteSiblingTagIndex;
            string actionToken = capturedElement.GetAttribute("title").Value;
            // Every matching case overwrites this value, and the default case returns before it is
            // used.
            DrillDownActionType actionType = DrillDownActionType.DrillHere;

            switch (actionToken)
            {
                // For example, a title of "Go to parent" yields GoToParent. Matching is exact and
                // case-sensitive, so "go to parent" falls through to default.
                case "Drill here":
                    actionType = DrillDownActionType.DrillHere;
                    break;
                case "Go to parent":
                    actionType = DrillDownActionType.GoToParent;
                    break;
                case "Go to root":
                    actionType = DrillDownActionType.GoToRoot;
                    break;
                default:
                    // recordedDescriptor is still null here, so this translator does not record
                    // the click.
                    return false;
            }

            // The title itself becomes AnchorText, which is what the step's Description displays.
            recordedDescriptor = new OrgChartDrillDownActionDescriptor(translatorLocatorElement, actionType, actionToken, index);

            return true;
        }

        public Type[] GetVerifications()
        {
            // An empty array: this toolbar offers no verifications.
            return new Type[] { };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                 
                };
            }
        }
    }
}
