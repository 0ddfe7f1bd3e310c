namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    using System;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design.Translation;
    using System.Xml.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design;

    /// <summary>
    /// Translator for RadRibbonBarGroup
    /// </summary>
    public class RibbonBarGroupTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused afterwards, so every caller gets the same
        /// array instance.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Object model locators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {                    
                    // Groups are divs whose class contains rrbButtonGroup.
                    HtmlFindExpression find = new HtmlFindExpression(new string[] { "class=~rrbButtonGroup", "tagname=div" });

                    // The match also needs a hierarchy constraint on a div whose class is exactly
                    // rrbButtonGroupIn.
                    HierarchyConstraint child = new HierarchyConstraint(new HtmlFindExpression(new string[] { "class=rrbButtonGroupIn", "tagname=div" }), 1);
                    find.AddHierarchyConstraint(child);

                    findExpressions = new HtmlFindExpression[] { find };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Parent Locators
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // A group is located only under the ribbon bar itself.
                return new Type[] { typeof(RibbonBarTranslator)};
            }
        }

        /// <summary>
        /// Control type
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadRibbonBarGroup);
            }
        }

        /// <summary>
		/// Translates the HTML command into a designer acceptable command.
		/// </summary>
		/// <param name="translatorLocatorElement">Represents a <see cref="ArtOfTest.WebAii.ObjectModel.Element"/> already found and filtered to be of the current Translator's type
		/// that was the source of interaction with a browser click for example.</param>
		/// <param name="command">Raw command information from the browser that we can use to generate designer acceptable AND code time acceptable commands.</param>
		/// <param name="recordedDescriptor">An <see cref="ActionDescriptor"/> provided by a developer than can be perfromed at both design and code time.</param>
		/// <returns>True if the command was translated, false if this translator could
		/// not translate the [command] that was passed.</returns>
		public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // The clicked element is not inspected, so any click on a group counts.
            Element sourceElement = (Element)command.Element;            
                        
            // Now try to handle the captured command...
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {                
                // The click is reported as handled while recordedDescriptor is left null, so no
                // step is produced for it.
                return true;
            }

            // else not handled
            return false;
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Returns an array if types that inherit from VerificationDescriptor.
        /// </summary>
        /// <returns>Array of types that inherit from VerifictionDescriptor.</returns>
        public Type[] GetVerifications()
        {
            // The checks offered are group text, launcher enabled state and item count.
            return new Type[] { typeof(RibbonBarGroupTextVerificationDescriptor), typeof(GroupLauncherEnabledVerificationDescriptor), typeof(GroupItemCountVerificationDescriptor)};
        }

        #endregion
    }
}
