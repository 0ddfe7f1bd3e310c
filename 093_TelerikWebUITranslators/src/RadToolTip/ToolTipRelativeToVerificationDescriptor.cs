using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Descriptor for tooltip relativeto.
    /// </summary>
    [Serializable()]
    [DataContract(Name="ToolTipRelativeToVerificationDescriptor")]
    [RuleEditorAttribute("ToolTip RelativeTo", typeof(ToolTipRelativeToVerificationDescriptor))]
    public class ToolTipRelativeToVerificationDescriptor: IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Stored as a raw integer; RelativeToMode maps it onto the enum only for display.
        /// </summary>
        private int expectedValue;

        /// <summary>  Verifies the RelativeTo state of the current RadToolTip.  </summary>
        public ToolTipRelativeToVerificationDescriptor(Element radToolTip, int expected)
            : base(radToolTip)
        {
            // The expected value comes from the caller, and IsOrIsNot keeps its base default.
            expectedValue = expected;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTipHtmlControl)); //Indicate the types of supported custom control
        }

        /// <summary>  Required by serialization.  </summary>
        public ToolTipRelativeToVerificationDescriptor() { /*required default constructor by serialization */ }

        /// <summary> Tooltip relative to target element, mouse or browser. </summary>
        [DataMember(Name = "RelativeTo")]
        [Category("Behavior")]
        [Description("Tooltip relative to target element, mouse or browser.")]
        [DataDriven]
        public int RelativeTo
        {
            get { return expectedValue; }
            set
            {
                expectedValue = value;
                OnPropertyChanged("RelativeTo");
            }
        }

        /// <summary>  Move data to type.  </summary>
        protected ToolTipRelativeTo RelativeToMode
        {
            get
            {
                // 1 maps to Element and 2 to BrowserWindow; every other value, including 0 and
                // negatives, shows as Mouse.
                switch (expectedValue)
                {
                    case 1:
                        return ToolTipRelativeTo.Element;
                    case 2:
                        return ToolTipRelativeTo.BrowserWindow;
                    default:
                        return ToolTipRelativeTo.Mouse;
                }
            }
        }

        /// <summary>  Provides a description for this descriptor that will be shown in the code blocks AND quick info. Should provide user friendly description.  </summary>
        protected override string Description
        {
            // For example, an Is check for 2 reads " is relative to '2'(BrowserWindow).".
            get { return string.Format(@" {0} relative to '{1}'({2}).", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", RelativeTo.ToString(), RelativeToMode.ToString()); }
        }

        /// <summary>  When the user wants to verify this descriptors verification,
        /// you are responsible for doing the verification here.<remarks>If the verification fails,
        /// you must throw a user friendly <see cref="VerificationException"/>  </remarks>  </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadToolTipHtmlControl ctl = ControlElement.As<RadToolTipHtmlControl>(); 
            // The comparison uses the raw integers, so the enum mapping has no effect on pass or
            // fail.
            int elActual = ctl.RelativeTo;
            int elExpected = RelativeTo;

            //Perform verification
            if (IsOrIsNot == SimpleBooleanLogic.Is ? elActual != elExpected : elActual == elExpected)
                throw new VerificationException(targetBrowser, this, "RadToolTip: RelativeTo verification failed"
                    , IsOrIsNot == SimpleBooleanLogic.Is ? elExpected.ToString() : "not " + elExpected, elActual.ToString());
        }

        /// <summary>  Return the collection of quick tasks this verification descriptor provides. Used by Telerik engine.  </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolTipRelativeToQuickTask() };  //List only the types of the IQuickTask you are interested
        }

        /// <summary>  Convert this into c# code so that users can copy and past into test cases  </summary>
        public override void ToCode()
        {
            base.ToCode();
            string verifyMessage = "RadToolTip: RelativeTo verification failed";
            // The integer is emitted with the Is flag so the generated code applies the same
            // equality or inequality rule.
            ToCode(verifyMessage, typeof(RadToolTipHtmlControl), "RelativeTo", RelativeTo, IsOrIsNot == SimpleBooleanLogic.Is);
        }

    }
}
