namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// The RadDock translator.
    /// </summary>
    public class DockTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields

        private IFindExpression[] findExpressions = null;

        #endregion

        #region Props

        /// <summary>
        /// Gets an array of ControlLocators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches a div whose class attribute contains the text "RadDock RadDock".
                    HtmlFindExpression exp1 = new HtmlFindExpression("class=~RadDock RadDock", "TagName=div");
                    this.findExpressions = new HtmlFindExpression[]
                    {
                        exp1
                    };
                }
                return this.findExpressions;
            }
        }

        /// <summary>
        /// Get the type of the WebAii control.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadDock); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determine whether the action is supported and if so, it translates it.
        /// </summary>
        /// <param name="translatorLocatorElement">The located element.</param>
        /// <param name="command">The originator command.</param>
        /// <param name="recordedDescriptor">Out parameter for the result descriptor.</param>
        /// <returns>True if the command is supported.</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // No dock action is ever recorded. This translator only supplies the locator and the
            // verification list below.
            recordedDescriptor = null;

            return false;
        }

        /// <summary>
        /// Returns all the supported verifications.
        /// </summary>
        /// <returns>An array of the supported verifications.</returns>
        public Type[] GetVerifications()
        {
            // These are the verifications offered for a located dock.
            return new Type[] 
            {
                typeof(AutoPostBackVerificationDescriptor),
                typeof(ClosedVerificationDescriptor),
                typeof(CollapsedVerificationDescriptor),
                typeof(EnableAnimationVerificationDescriptor),
                typeof(EnableDragVerificationDescriptor),
                typeof(IndexVerificationDescriptor),
                typeof(ParentDockZoneIdVerificationDescriptor),
                typeof(PinnedVerificationDescriptor),
                typeof(ResizableVerificationDescriptor),
                typeof(TitleVerificationDescriptor)
            };
        }

        #endregion
    }
}
