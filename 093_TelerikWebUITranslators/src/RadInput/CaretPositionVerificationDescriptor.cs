/*
 * Verifies the caret position of an input control against a stored expected position, combined
 * with the is/is-not choice from the base descriptor. The parameterized constructor records the
 * position and registers RadInputHtmlControl under the control name. The parameterless constructor
 * leaves the position at zero until Position is set. Verify reads the live caret position and
 * throws on a mismatch, while ToCode emits equivalent code that uses the same message text and the
 * CaretPosition property name.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using Keys=ArtOfTest.WebAii.Win32.Input.Keys;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadInput 
{
    [DataContract(Name = "CaretPositionVerificationDescriptor")]
    [Serializable]
    public class CaretPositionVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private int position;
        

        public CaretPositionVerificationDescriptor(Element input, int position) : base (input)
        {
            this.position = position;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadInputHtmlControl));
        }

        public CaretPositionVerificationDescriptor()
        {
        }

        [Category("Behavior"), Description("The Input control caret position.")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDrivenAttribute]
        [DataMember(Name = "Position")]
        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                OnPropertyChanged("Position");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: Position 3 in Is mode reads "caret position is '3'.".
                return String.Format("caret position {0} '{1}'.",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    Position.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
      {
         new CaretPositionQuickTask()
      };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadInputHtmlControl editor = ControlElement.As<RadInputHtmlControl>();
            
            int currentPosition = editor.CaretPosition;            

            // make sure the two are as expected.
            if (IsOrIsNot == SimpleBooleanLogic.Is ? Position != currentPosition : Position== currentPosition )
            {
                string attribute = "RadInput: caret position verification failed";
                // The expected text carries a "not " prefix in Is not mode, so a failure report
                // reads, for example, "not 3".
                string sExpected = (IsOrIsNot == SimpleBooleanLogic.Is) ? Position.ToString() : "not " + Position;

                throw new VerificationException(targetBrowser, this, attribute, sExpected, currentPosition.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            string msgkey = "RadInput: caret position verification failed";
            // The final flag is true exactly when the mode is Is, which matches the branch Verify
            // takes.
            ToCode(msgkey, typeof (RadInputHtmlControl), "CaretPosition", Position, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
