using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.TabControl;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// A class that implements the locating logic (translation) for RadTabItem Xaml controls.
    /// Note: This class is only called on capture when the user is inside the Recording Area.
    /// </summary>
    public class TabItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Built lazily on the first read of Locators and then reused for the life of the
        /// translator.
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
                    // radtabitem.
                    findExpressions = new IFindExpression[]
                    {
                        new XamlFindExpression(
                            new string[]{ 
                                "XamlTagBase=radtabitem",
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
            // Recorded steps cast the located element to this interface, both when recording and
            // when executing.
            get { return typeof(IRadTabItem); }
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
                // affects how steps that are already recorded are displayed.
                return "RadTabItem";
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
                // A tab item is recorded relative to a tab control, and its locator is expected to
                // sit under TabControlTranslator.
                return new Type[] { typeof(TabControlTranslator) };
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
            // These are the verification types offered in assert mode for a tab item.
            return new Type[]
            {
                typeof(TabItemStringPropertyVerification),
                typeof(TabItemIntegerPropertyVerification),  
                typeof(TabItemIsOrIsNotVerification),
                typeof(TabItemVisibilityPropertyVerification)
            };
        }

        #endregion

        #region ICommandProvider Members

        /// <summary>
        /// Translates a left click on a tab item into a select action.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Only a left-button "Left" command is translated. Every other command falls through
            // and is recorded by the general logic.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                // The cast happens only inside the branch, so other commands never touch the tab
                // item.
                IRadTabItem tabItem = translatorLocatorElement.CastAs<IRadTabItem>();
                // The item text is captured at record time so it can appear in the step
                // description. Execution clicks the located element and does not search by text.
                recordedDescriptor = new TabItemSelectAction(translatorLocatorElement, tabItem.ItemText);
                return true;
            }

            // The out parameter must be assigned on every path. Null together with false means the
            // command was not translated.
            recordedDescriptor = null;
            return false;
        }

        #endregion

    }

    /// <summary>
    /// Represents a Xaml TabItem Select Action.
    /// </summary>
    [DataContract(Name = "RadTabItemSelectAction"), Serializable]
    public class TabItemSelectAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Creates a new uninitialized instance of the <seealso cref="TabItemSelectAction"/>.
        /// </summary>
        public TabItemSelectAction()
            : base()
        {
        }

        /// <summary>
        /// Creates a new initialized instance of <seealso cref="TabItemSelectAction"/> for the specified RadTabItem.
        /// </summary>
        public TabItemSelectAction(FrameworkElement target, string itemText)
            : base("radtabitem", typeof(IRadTabItem), target)
        { 
            // This is kept only for description and serialization.
            this.text = itemText;
        }

        /// <summary>
        /// This is serialized as "ItemText" through the property below. Renaming the DataMember
        /// breaks loading of existing steps.
        /// </summary>
        private string text;
        /// <summary>
        /// Gets the value of the this TabItemSelectAction.
        /// </summary>
        [DataMember(Name = "ItemText")]
        [Description("The text of the item to select.")]
        [Category("Execution")]
        [ReadOnly(true)]
        public string ItemText
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets the description of this select action.
        /// </summary>
        protected override string Description
        {
            // For example, an item "Home" gives "item 'Home' select action.".
            get { return string.Format("item '{0}' select action.", ItemText);}
        }

        /// <summary>
        /// Executes this select action. It may throw exceptions upon failure to execute the action action.
        /// </summary>
        public override void Execute(IApplication appHost)
        {
            // Selection is done by clicking the located tab item. If the element cannot be cast or
            // clicked, this throws and the step fails.
            ControlElement.CastAs<IRadTabItem>().Click();
        }

        /// <summary>
        /// Generates code representation of this action.
        /// </summary>
        public override void ToCode()
        {
            // The generated code clicks the target, matching what Execute does.
            ToCodeTargetInvokeMethod("Click");
        }
    }
}
