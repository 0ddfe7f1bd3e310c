/*
 * Records clicks on RadPanelBar items during Silverlight recording and lists the item
 * verifications. Items are matched by tag, narrowed by a hierarchy constraint, and found under
 * PanelBarTranslator as their parent locator. A left mouse-down becomes a PanelBarItemClickAction
 * only when the clicked element's RadPanelBarItem parent is the item this translator located. That
 * check keeps one click from being recorded by more than one item.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    public class PanelBarItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Private members

        /// <summary>
        /// Cached locator array, built on first access.
        /// </summary>
        private IFindExpression[] findExpressions;
        #endregion

        #region Public Properties

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression findExpression = new XamlFindExpression("XamlTagBase=radpanelbaritem");
                    // Narrows matches with a hierarchy constraint against a contentcontrol
                    // element; changing the path string changes which elements count as items.
                    HierarchyConstraint constraint = new HierarchyConstraint(new XamlFindExpression("XamlTagBase=contentcontrol"), "1,2,1");
                    findExpression.AddHierarchyConstraint(constraint);

                    // Built once; later calls return the same array with the constraint already
                    // attached.
                    findExpressions = new XamlFindExpression[] { findExpression };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadPanelBarItem); }
        }

        public override string Name
        {
            get
            {
                return "RadPanelBarItem";
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Items are located only inside an element matched by PanelBarTranslator.
                return new Type[] { typeof(PanelBarTranslator) };
            }
        }
        #endregion

        #region Overriden Methods

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // Assigned up front so that every false return leaves the out value null.
            recordedDescriptor = null;

            if ((command.Type == ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.MouseDown) &&
                (command.Button == MouseButtons.Left))
            {
                IRadPanelBarItem panelBarItem = translatorLocatorElement.CastAs<IRadPanelBarItem>(); 
                // The hard cast throws if the clicked element is not a FrameworkElement.
                ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)command.Element;
                // Looks up the RadPanelBarItem parent of the clicked element, which is the item
                // the click actually landed in.
                ArtOfTest.WebAii.Silverlight.FrameworkElement closestItem = element.Parent("RadPanelBarItem");

                // Records only when that item is the one this translator located, so with nested
                // items an enclosing item does not also record the click.
                if (panelBarItem.Equals(closestItem))
                {
                    // The header text becomes the action's ItemText and appears in its
                    // description.
                    recordedDescriptor = new PanelBarItemClickAction(translatorLocatorElement, panelBarItem.HeaderText);
                    return true;
                }
            }            

            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Offers string, integer and is/is-not state checks for panel bar items.
            return new System.Type[] { typeof(PanelBarItemStringPropertyVerification), 
                typeof(PanelBarItemIntegerPropertyVerification),
                typeof(PanelBarItemIsOrIsNotVerification)};
        }

        #endregion
    }
}
