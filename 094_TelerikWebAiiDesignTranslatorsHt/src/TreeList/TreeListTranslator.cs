using System;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    using System.ComponentModel.Design;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Core;

    /// <summary>
    /// A control locator provider that locates the RadTreeList control.
    /// </summary>
    public class TreeListTranslator : RadControlLocator, IVerificationProvider
    {
        #region Fields (4)

        IFindExpression[] findExpressions;

        #endregion Fields


        #region Constructors (1)

        #endregion Constructors

        #region Propterties (1)

        /// <summary>
        /// This tells when and how to recognize the control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Built once and cached, so every later call returns the same array instance.
                if (findExpressions == null)
                {
                    // The class match is partial, so any skin suffix after "RadTreeList_" is
                    // accepted.
                    HtmlFindExpression findExpression = new HtmlFindExpression("class=~RadTreeList RadTreeList_", "tagname=div");
                    findExpressions = new IFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// The control type that this locator targets.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadTreeList);
            }
        }

        #endregion Propterties

        #region Methods (2)

        #region Public Methods (2)

        /// <summary>
        /// Translates browser commands to control actions.
        /// </summary>
        /// <param name="translatorLocatorElement">The control translator element</param>
        /// <param name="command">The browser commmand that occured</param>
        /// <param name="recordedDescriptor">This variable is set by the method to the descriptor if success only</param>
        /// <returns>true on success, false on failure</returns>
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Always returns false with a null descriptor; actions are recorded by the header cell
            // translator instead.
            recordedDescriptor = null;

            return false;
        }
 
        /// <summary>
        /// Gets a list of the verification descriptor types supported by this provider.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] {   
                typeof(TreeListItemCountVerificationDescriptor),
                typeof(TreeListScrollingVerificationDescriptor),
                typeof(TreeListColumnsReorderVerificationDescriptor),
                typeof(TreeListResizingSettingsVerificationDescriptor),
                typeof(TreeListResizingModeVerificationDescriptor)
            };
        }

        #endregion Public Methods
        #endregion Methods
    }
}
