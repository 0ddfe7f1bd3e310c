namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using System;

    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Provides information about all the actions that can be
    /// executed against specific control type.
    /// </summary>
    /// <remarks>
    /// It is important that you understand the difference between a
    /// control and an html control. A control is always build upon
    /// multiple html controls, i.e. for RadComboBox control you may
    /// need 3-4 html controls [an input, a button, a span tag etc].
    /// This class will handle actions executed against the entire 
    /// control rather than an individual html control
    /// </remarks>
    public class AutoCompleteBoxTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Used by WebAii for finding the control on the test-page.
        /// </summary>
        private IFindExpression[] findExpressions;
    
        /// <summary>
        /// Provides a default implementation that returns
        /// the same type as the one that returned in this locator's <see cref="ControlType"/>
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The find expression array is built once on first read and then cached, so later
                // reads return the same array instance.
                if (findExpressions == null)
                {
                    // Matches a div whose class contains "RadAutoCompleteBox RadAutoCompleteBox";
                    // the popup is a separate div matched by the drop-down translator.
                    HtmlFindExpression findExpression =
                        new HtmlFindExpression("class=~RadAutoCompleteBox RadAutoCompleteBox", "tagname=div");

                    findExpressions = new HtmlFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }
    
        /// <summary>
        /// Returns the type of the control that this class will manage.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadAutoCompleteBox);
            }
        }

        /// <summary>
        /// TranslateCommand<br/>
        /// This method is invoked whenever a there is interaction with the element
        /// under this locator. This method allows for this locator to analyze interactions
        /// with the control, according to expected behavior and use, and decides if
        /// these interactions imply any actions to be recorded, and if so, how to record
        /// Use the "command.Element" field to determine the element that was interacted with
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            
            Element currentElement = (Element)command.Element;

            // EntryCount is read once before any branch; with no entries lastIndex becomes -1,
            // which routes a delete key press to the plain set-text branch.
            int entrycount = translatorLocatorElement.As<RadAutoCompleteBox>().EntryCount;

            int lastIndex = entrycount - 1;

            // The token list and selected token are looked up on every command, including mouse
            // commands, before the command type is known.
            HtmlDiv tokenList =
                translatorLocatorElement.As<RadAutoCompleteBox>().Find.ByAttributes("class=~racTokenList").As<HtmlDiv>();

            HtmlSpan selectedToken =
                tokenList.Find.ByAttributes<HtmlSpan>("class=~racTokenSelected");

            RadAutoCompleteBox rcb =
                translatorLocatorElement.As<RadAutoCompleteBox>();

            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                if (((TextTypingInfo)command.Data).TypedText == "\u007F")
                {
                    // Entries exist, so the delete removes or selects a token rather than editing
                    // plain text.
                    if (lastIndex >= 0)
                    {
                        if (rcb.InputType == AutoCompleteBoxInputType.Text)
                        {
                            // With custom entries allowed in text mode, the delete is recorded as
                            // typed text instead of a token action.
                            if (rcb.AllowCustomEntry)
                            {
                                recordedDescriptor = new AutoCompleteBoxSetTextAction(translatorLocatorElement,
                                                                                      ((TextTypingInfo)command.Data).TypedText);
                                return true;
                            }
                            else
                            {
                                // The text of the last span in the token list is taken as the
                                // token to act on, indexed by EntryCount - 1. This assumes the
                                // spans line up with the entries.
                                var text = tokenList.Find.AllByTagName("span")[lastIndex].TextContent;
                                // A selected token means the first delete only highlighted the
                                // last token, so a Select is recorded. Otherwise a Delete with
                                // empty text is recorded.
                                if (selectedToken != null)
                                {
                                    recordedDescriptor = new AutoCompleteBoxEntryActions(translatorLocatorElement,
                                                                                         text,
                                                                                         EntryActionType.Select, true);
                                    return true;
                                }
                                else
                                {
                                    recordedDescriptor = new AutoCompleteBoxEntryActions(translatorLocatorElement,
                                                                                         "", EntryActionType.Delete,
                                                                                         true);
                                    return true;
                                }
                            }
                        }
                        else if (rcb.InputType == AutoCompleteBoxInputType.Token)
                        {
                            // Token input mode uses the same select-or-delete rule as text mode
                            // without custom entries, whatever AllowCustomEntry is set to.
                            var text = tokenList.Find.AllByTagName("span")[lastIndex].TextContent;
                            if (selectedToken != null)
                            {
                                recordedDescriptor = new AutoCompleteBoxEntryActions(translatorLocatorElement,
                                                                                     text, EntryActionType.Select,
                                                                                     true);
                                return true;
                            }
                            else
                            {
                                recordedDescriptor = new AutoCompleteBoxEntryActions(translatorLocatorElement,
                                                                                     "",EntryActionType.Delete, true);
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // With no entries there is nothing to remove, so the delete character is
                        // recorded as typed text.
                        recordedDescriptor = new AutoCompleteBoxSetTextAction(translatorLocatorElement,
                                                                              ((TextTypingInfo) command.Data).TypedText);
                        return true;
                    }
                }
                else
                {
                    recordedDescriptor = new AutoCompleteBoxSetTextAction(translatorLocatorElement,
                                                                          ((TextTypingInfo)command.Data).TypedText);
                    return true;
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Only a click on the token's remove anchor is recorded. Other clicks inside the
                // box return false and record nothing.
                if (currentElement.ElementType == ElementType.Anchor && 
                    currentElement.CssClassAttributeValue.Contains("racRemoveTokenLink"))
                {
                    // The removed token's text comes from the span that holds the remove link.
                    // This Delete uses false for its last argument, where the keyboard paths pass
                    // true.
                    string removedText = ((currentElement)
                        .Parent.As<HtmlSpan>()).TextContent;

                    recordedDescriptor =
                        new AutoCompleteBoxEntryActions(translatorLocatorElement, removedText, EntryActionType.Delete, false);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Reached by command types other than keyboard and mouse; nothing is recorded.
            return false;
        }

        /// <summary>
        /// Get a list of all Verification types this translator can translate to. 
        /// </summary>
        /// <returns>The supported verification descriptors types.</returns>
        public Type[] GetVerifications()
        {
            // A new array is returned on each call, so callers may change it without affecting
            // later calls.
            return new Type[]
                       {
                           typeof(AutoCompleteBoxTextIsOrIsNotVerificationDescriptor),
                           typeof(AutoCompleteBoxTextComparisonVerificationDescriptor),
                           typeof(AutoCompleteBoxEntryCountVerificationDescriptor),
                           typeof(DropDownItemCountVerificationDescriptor),
                           typeof(InputTypeVerificationDescriptor), 
                           typeof(PopupVisibleVerificationDescriptor), 
                           typeof(AutoCompleteBoxEmptyMessageVerificationDescriptor)
                       };
        }

        /// <summary>
        /// Returns a collection with the names of all the action types that this
        /// locator supports. This is mainly used by the action-reassigner,
        /// to weight any found translators for a specific "action-to-reassign".
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                // DropDownItemSelection is listed here even though this class never creates it;
                // the drop-down translator records it.
                return
                    new Type[]
                        {
                            typeof (AutoCompleteBoxEntryActions), 
                            typeof(DropDownItemSelection)
                        };
            }
        }
    }
}
