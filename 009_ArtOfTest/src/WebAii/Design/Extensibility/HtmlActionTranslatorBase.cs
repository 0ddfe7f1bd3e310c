using System;
using System.Linq;
using System.Xml;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Defines a base class for the HTML versions of all ActionTranslators
    /// This class saves the user from needing to do command casting.
    /// </summary>
    public abstract class HtmlActionTranslatorBase : BaseLocator, IActionTranslator, IActionProvider
    {

        /// <summary>
        /// Performs the Translation from Event(kind) to XML(kind)
        /// </summary>
        /// <param name="command">captured command data</param>
        /// <param name="recordedDescriptor">An optional XmlNode for the static method (non-locator
        /// related) to be added to the output for automation</param>
        /// <returns>True if capture handled</returns>
        public abstract bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor);


        /// <summary>
        /// Explicit interface implementation that narrows the technology-neutral call to the HTML
        /// overload, so subclasses work with Element and HtmlCapturedCommand directly.
        /// </summary>
        bool IActionTranslator.TranslateCommand(ITargetElement translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // A target that is not an HTML Element, or a null command, is rejected before any cast
            // is attempted.
            if (!(translatorLocatorElement is Element) || command == null)
            {
                throw new System.NotSupportedException(
                    "Only Html technology is supported by HtmlActionTranslatorBase");
            }
            // The command is cast without a type check, so callers are expected to pass HTML
            // captured commands only.
            return TranslateCommand((Element)translatorLocatorElement, (HtmlCapturedCommand)command,out recordedDescriptor);

        }

        /// <summary>
        /// Technology type for this translator
        /// </summary>
        public override TechnologyType TechnologyType
        {
            // Fixed to Html so this translator is only paired with HTML targets, matching the
            // Element check in TranslateCommand.
            get
            {
                return TechnologyType.Html;
            }
        }
        /// <summary>
        /// Holds control specific actions to be used when the target element has a match
        /// to <see cref="ControlTypeString"/>
        /// </summary>
        public virtual Type[] ControlActionTypes {
            get
            { 
                // Subclasses usually override AddedControlActionTypes rather than this property,
                // since the base simply forwards to it.
                return AddedControlActionTypes;
            }}

        /// <summary>
        /// Holds control specific actions to be used when the target element has a match
        /// to <see cref="ControlTypeString"/>
        /// </summary>
        protected virtual Type[] AddedControlActionTypes
        {
            get 
            { 
                // Null rather than an empty array means no control-specific actions are added, so
                // readers of ControlActionTypes must allow for null.
                return null;
            }}
         

    }
}
