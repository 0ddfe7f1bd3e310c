/*
 * Handles HTML range inputs, meaning elements with tag input and type range. It names
 * HtmlInputRange as the control type, offers a range verification plus the shared input-value
 * verification, and lists one range action. Recording reduces any captured click to a range action
 * on the located element.
 */
using System;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    class HtmlInputRangeProvider : HtmlActionTranslatorBase, IVerificationProvider, IActionProvider
    {
        public override IFindExpression[] Locators { get { return new IFindExpression[] {new HtmlFindExpression("TagName=input", "type=range")};}}
        public override string Name {get {return "Html Input Range";}}
        public override Type ControlType {get {return typeof(HtmlInputRange);}}
        public override bool IdentifyAsContainer {get { return false; }}
        public override TechnologyType TechnologyType{ get { return ArtOfTest.Common.TechnologyType.Html; }}

        public Type[] GetVerifications()
        {
            return new Type[] {typeof(Descriptors.InputRangeVerificationDescriptor),
                               typeof(Descriptors.InputValueVerificationDescriptor)};
        }

        /// <summary>
        /// Each read builds a new array holding the single range action type.
        /// </summary>
        public Type[] ControlActionTypes
        {
            get {return new Type[] { typeof(Descriptors.InputRangeActionDescriptor)};}
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // The click's offset and data are not read; the descriptor is built from the element
            // alone. Every other command type returns false with a null descriptor.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                recordedDescriptor = new Descriptors.InputRangeActionDescriptor(translatorLocatorElement);
                return true;
            }

            return false;
        }
    }
}
