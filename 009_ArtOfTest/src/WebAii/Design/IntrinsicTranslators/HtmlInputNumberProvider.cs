/*
 * Handles HTML number inputs, meaning elements with tag input and type number, and lists the
 * verifications and the one action offered on them. TranslateCommand turns two kinds of captured
 * command into descriptors. A click carrying a JSON payload becomes a number up/down action, and a
 * SetText becomes a set-text action that keeps the captured typing details. Any other command, or
 * a click without the expected JSON fields, yields a null descriptor and false.
 */
using System;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    class HtmlInputNumberProvider : HtmlActionTranslatorBase, IActionProvider, IVerificationProvider
    {
        public override IFindExpression[] Locators { get { return new IFindExpression[] {new HtmlFindExpression("TagName=input", "type=number")};}}
        public override string Name {get {return "Html Input Number";}}
        public override Type ControlType {get {return typeof(HtmlInputNumber);}}
        public override bool IdentifyAsContainer {get { return false; }}
        public override TechnologyType TechnologyType{ get { return ArtOfTest.Common.TechnologyType.Html; }}

        public Type[] GetVerifications()
        {
            return new Type[] {typeof(Descriptors.InputNumberVerificationDescriptor),
                               typeof(Descriptors.InputValueVerificationDescriptor)};
        }

        public Type[] ControlActionTypes
        {
            get {return new Type[] { typeof(Descriptors.InputNumberActionDescriptor)};}
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            if (command.BrowserCommandType == BrowserCommandType.Click && command.Data is Newtonsoft.Json.Linq.JToken)
            {
                var jsonValue = command.Data as Newtonsoft.Json.Linq.JToken; 

                // Both keys must be present, or the click is not recorded. The action type arrives
                // as an integer and is cast straight to the enum, and the step is read as an
                // integer.
                if(jsonValue != null && jsonValue["inputNumberActionType"] != null && jsonValue["numberUpDownStep"] != null)
                {
                    var actionType = (InputNumberActionType)((int)jsonValue["inputNumberActionType"]);
                    var numberUpDownStep = (int)jsonValue["numberUpDownStep"];

                    recordedDescriptor = new Descriptors.InputNumberActionDescriptor(translatorLocatorElement, actionType, numberUpDownStep);
                }
            }

            // This check is separate from the click branch, but a command has one type, so at most
            // one descriptor is built.
            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                TextTypingInfo typingInfo = command.Data as TextTypingInfo;
                recordedDescriptor = new Descriptors.SetTextActionDescriptor(translatorLocatorElement, typingInfo.TypedText) { TypingInfo = typingInfo };
            }

            return recordedDescriptor != null;
        }
    }
}
