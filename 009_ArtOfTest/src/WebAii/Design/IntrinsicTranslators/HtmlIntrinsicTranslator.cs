using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    /// <summary>
    /// Intrinsic action translator for all HTML elements: the translation manager's default translator for
    /// HTML, which records the browser's own actions on an element that no translator group knows.
    /// </summary>
    internal class HtmlIntrinsicTranslator : HtmlActionTranslatorBase
    {
        private IFindExpression[] _findExpressions;

        /// <summary>
        /// A click (with its modifier keys), a check box's new state (the command's data, "True" or "False"),
        /// the text typed (the data's TextTypingInfo), the option a drop-down or the options a list box holds
        /// after the change (by index; the user's default selection mode is applied by the step itself) and an
        /// invoked event (the data names the ScriptEventType). Other commands record nothing.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            switch (command.BrowserCommandType)
            {
                case BrowserCommandType.Click:
                    recordedDescriptor = new ClickActionDescriptor(translatorLocatorElement, command.ModifierKeys);
                    break;
                case BrowserCommandType.Check:
                    recordedDescriptor = new CheckActionDescriptor(translatorLocatorElement, bool.Parse(command.Data.ToString()));
                    break;
                case BrowserCommandType.SetText:
                    TextTypingInfo typingInfo = command.Data as TextTypingInfo;
                    recordedDescriptor = new SetTextActionDescriptor(translatorLocatorElement, typingInfo.TypedText) { TypingInfo = typingInfo };
                    break;
                case BrowserCommandType.SetDropDown:
                    HtmlSelect dropDown = translatorLocatorElement.As<HtmlSelect>();
                    int selectedIndex = dropDown.SelectedIndex;
                    if (selectedIndex >= 0)
                    {
                        HtmlOption selected = dropDown[selectedIndex];
                        recordedDescriptor = new SelectDropDownActionDescriptor(translatorLocatorElement, SelectDropDownType.ByIndex,
                            new SelectionValues(selectedIndex, selected.Text, selected.Value));
                    }
                    break;
                case BrowserCommandType.ListBoxSelect:
                    IList<HtmlOption> options = translatorLocatorElement.As<HtmlSelect>().Options;
                    List<SelectionValues> values = new List<SelectionValues>();
                    for (int i = 0; i < options.Count; i++)
                    {
                        if (options[i].Selected)
                        {
                            values.Add(new SelectionValues(i, options[i].Text, options[i].Value));
                        }
                    }
                    recordedDescriptor = new ListBoxSelectActionDescriptor(translatorLocatorElement, SelectDropDownType.ByIndex, values);
                    break;
                case BrowserCommandType.InvokeEvent:
                    ScriptEventType eventType;
                    if (command.Data != null && Enum.TryParse(command.Data.ToString(), true, out eventType))
                    {
                        recordedDescriptor = new InvokeEventActionDescriptor(translatorLocatorElement, eventType);
                    }
                    break;
            }
            return recordedDescriptor != null;
        }

        /// <summary>
        /// Any element (a tag name of any text).
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (_findExpressions == null)
                {
                    _findExpressions = new IFindExpression[]
                    {
                        new HtmlFindExpression("TagName=~"),
                    };
                }
                return _findExpressions;
            }
        }

        public override string Name
        {
            get { return "Generic Html Element"; }
        }

        /// <summary>
        /// Its elements hold the elements of child translators.
        /// </summary>
        public override bool IdentifyAsContainer
        {
            get { return true; }
        }

        protected override Type[] AddedControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(ClickActionDescriptor),
                    typeof(CheckActionDescriptor),
                    typeof(SetTextActionDescriptor),
                    typeof(SelectDropDownActionDescriptor),
                    typeof(ListBoxSelectActionDescriptor),
                    typeof(InvokeEventActionDescriptor),
                };
            }
        }
    }
}
