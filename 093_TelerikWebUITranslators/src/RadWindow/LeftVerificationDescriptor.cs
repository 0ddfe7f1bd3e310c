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

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// Descriptor for window left.
    /// </summary>
    [Serializable()]
    [DataContract(Name="LeftVerificationDescriptor")]
    [RuleEditorAttribute("Window Left", typeof(LeftVerificationDescriptor))]
    public class LeftVerificationDescriptor: IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backs the Left property, the expected window left position compared exactly.
        /// </summary>
        private int expectedValue;

        /// <summary>  Verifies the Is Left of the current window.  </summary>
        public LeftVerificationDescriptor(Element radWindow, int expectedValue)
            : base(radWindow)
        {
            // The expected value comes from the caller, and IsOrIsNot keeps its base default.
            this.expectedValue = expectedValue;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl)); //Indicate the types of supported custom control
        }

        /// <summary>  Required by serialization.  </summary>
        public LeftVerificationDescriptor() { /*required default constructor by serialization */ }


        /// <summary> Left of the Window. </summary>
        [DataMember(Name = "Left")]
        [Category("Behavior")]
        [Description("Left of the Window.")]
        [DataDriven]
        public int Left
        {
            get { return expectedValue; }
            set
            {
                expectedValue = value;
                OnPropertyChanged("Left");
            }
        }

        /// <summary>  Provides a description for this descriptor that will be shown in the code blocks AND quick info. Should provide user friendly description.  </summary>
        protected override string Description
        {
            // The arguments are swapped in the format, so Left=100 with Is reads " Left is
            // '100'.".
            get { return string.Format(@" Left {1} '{0}'.", Left, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        /// <summary>  When the user wants to verify this descriptors verification,
        /// you are responsible for doing the verification here.<remarks>If the verification fails,
        /// you must throw a user friendly <see cref="VerificationException"/>  </remarks>  </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadWindowHtmlControl radWindow = ControlElement.As<RadWindowHtmlControl>(); 
            // The comparison is exact, with no tolerance for a window that moves by even one unit.
            int elActual = radWindow.Left;
            int elExpected = Left;

            //Perform verification
            if (IsOrIsNot == SimpleBooleanLogic.Is ? elActual != elExpected : elActual == elExpected)
                throw new VerificationException(targetBrowser, this, "RadWindow: Left verification failed"
                    , IsOrIsNot == SimpleBooleanLogic.Is ? elExpected.ToString() : "not " + elExpected, elActual.ToString());

        }

        /// <summary>  Return the collection of quick tasks this verification descriptor provides. Used by Telerik engine.  </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new LeftQuickTask() };  //List only the types of the IQuickTask you are interested
        }

        /// <summary>  Convert this into c# code so that users can copy and past into test cases  </summary>
        public override void ToCode()
        {
            base.ToCode();
            string verifyMessage = "RadWindow: Left verification failed";
            // The generated code uses the same message and the same equality or inequality rule as
            // Verify.
            ToCode(verifyMessage, typeof(RadWindowHtmlControl), "Left", Left, IsOrIsNot == SimpleBooleanLogic.Is);
        }

    }
}
