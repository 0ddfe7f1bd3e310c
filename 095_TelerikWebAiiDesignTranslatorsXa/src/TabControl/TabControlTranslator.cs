using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// A class that implements the locating logic (translation) for RadTabControl Xaml controls.
    /// Note: This class is only called on capture when the user is inside the Recording Area.
    /// </summary>
    public class TabControlTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Built lazily on the first read of Locators and then reused.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region Public Properties

        /// <summary>
        /// Gets the find expression(s) that this translator uses to find the control location on 
        /// playback. These are serialized into the recorded code.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The null check means the array is built at most once per translator instance.
                if (findExpressions == null)
                {
                    // There is one expression, and it matches any Xaml element whose tag base is
                    // radtabcontrol.
                    findExpressions = new IFindExpression[]
                    {
                        new XamlFindExpression(
                            new string[]{ 
                                "XamlTagBase=radtabcontrol",
                                }   
                            )
                        };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets the type of the WebControl for which we provide the custom recording and playback logic (locating mechanism).
        /// </summary>
        public override Type ControlType
        {
            // Recorded steps cast the located element to this interface.
            get { return typeof(IRadTabControl); }
        }

        /// <summary>
        /// Gets the name of the control that this class provides custom recording and playback logic for. This value is used as the name
        /// of the control inside the Element Explorer when loading recorded steps that were captured with this translator.
        /// </summary>
        public override string Name
        {
            get
            {
                // This string is shown as the control name in the Element Explorer. Renaming it
                // affects existing recorded steps.
                return "RadTabControl";
            }
        }

        /// <summary>
        /// Gets the type of the WebControl that every instance of this control needs to be child of.
        /// Example:
        /// a) If you plugin has a translator for Button and you provide a value for this property
        /// that indicates the Button translator is the parent type, then when you are recording a 
        /// test against a button that is NOT child of the parent type (defined by this parameter) 
        /// you will see an exception. This mechanisms provide a way for you to control the 
        /// correctness of the recorded explicit recording lovator.
        /// 
        /// Keep this value null, or return null, to indicate no parent is required for this control.
        /// 
        /// This translator will be provided with information about the parent element type through 
        /// the parameter: translatorParentElement
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // The tab control's locator names RibbonBarTranslator as its parent type.
                return new Type[] { typeof(RibbonBar.RibbonBarTranslator) };
            }
        }

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// This method is consulted every time a user uses Ctrl+{left click} (assert mode) to determine the kind of 
        /// Verification options to show when the popup dialog appears.
        /// </summary>
        public Type[] GetVerifications()
        {
            // These are the verification types offered in assert mode for the tab control.
            return new Type[]
            {
                typeof(TabControlIntegerPropertyVerification),
                typeof(TabControlOrientationPropertyVerification),
                typeof(TabPositionPropertyVerification),
                typeof(TabControlVisibilityPropertyVerification),
                typeof(TabControlIsOrIsNotVerification),
            };
        }

        #endregion

        #region ICommandProvider Members

        /// <summary>
        /// Translates left clicks on the drop down button and the scroll buttons into the
        /// corresponding actions.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Only a left-button "Left" command is considered. Everything else is left to the
            // general logic.
            if (command.Type == XamlCapturedCommand.CommandKind.Click 
                && command.Button == MouseButtons.Left)
            {
                // This is the element that was actually under the mouse. It may be a nested part
                // of a button rather than the button itself.
                FrameworkElement actualClickTarget = command.Element as FrameworkElement;
                // The located control is cast here so its drop-down and scroll parts can be
                // compared with the clicked element.
                IRadTabControl tabControl = translatorLocatorElement.CastAs<IRadTabControl>();

                // The drop-down part is treated as a toggle button, so its checked state can be
                // read below.
                IToggleButton dropDown = tabControl.DropDownButtonFrameworkElement.CastAs<IToggleButton>();
                FrameworkElement btnLeftScroll = tabControl.LeftScrollButtonElement;
                FrameworkElement btnRightScroll = tabControl.RightScrollButtonElement;

                // This walks up from the clicked element to the nearest ToggleButton ancestor. A
                // click on an inner part of the drop-down still counts.
                FrameworkElement ancestorToggleButton = actualClickTarget.Parent("ToggleButton");
                IRepeatButton ancestorLeftRepeatButton = actualClickTarget.Parent<IRepeatButton>();
                IRepeatButton ancestorRightRepeatButton = actualClickTarget.Parent<IRepeatButton>();

                // The click becomes a drop-down action only when the nearest ToggleButton ancestor
                // is the control's own drop-down button.
                if (dropDown != null && ancestorToggleButton != null && object.Equals(ancestorToggleButton, dropDown))
                {
                    // IsChecked is read as it stands when the command arrives. A checked state
                    // records Open, and an unchecked state records Close. Calling .Value throws if
                    // IsChecked has no value.
                    OpenCloseActionType newState = dropDown.IsChecked.Value ?
                        OpenCloseActionType.Open : OpenCloseActionType.Close;

                    // Create custom action. This class should be defined by you and later serialized
                    recordedDescriptor = new DropDownToggleAction(translatorLocatorElement, newState);

                    // Return True to indicate this command has been translated and should be used in 
                    // recording rather than the command itself.
                    return true;
                }
                else if (ancestorLeftRepeatButton != null && btnLeftScroll != null 
                    && object.Equals(ancestorLeftRepeatButton, btnLeftScroll))
                {
                    // A click under the left scroll button records a left scroll.
                    recordedDescriptor = new ScrollTabsAction(translatorLocatorElement, LeftRightTabScrollType.Left);
                    return true;
                }
                else if (ancestorRightRepeatButton != null && btnRightScroll != null
                  && object.Equals(ancestorRightRepeatButton, btnRightScroll))
                {
                    // A click under the right scroll button records a right scroll.
                    recordedDescriptor = new ScrollTabsAction(translatorLocatorElement, LeftRightTabScrollType.Right);
                    return true;
                }
                
            }

            // Clicks elsewhere, such as on the tab items, are not translated here. A tab item
            // click is handled by TabItemTranslator.
            recordedDescriptor = null;

            // Default return (don't translate the command)
            return false;
        }

        #endregion
    }
}
