using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    ///<summary>  Descriptor for a RadEditor Mode.  </summary>
    [Serializable]
    [DataContract(Name = "EditorModeVerificationDescriptor")]
    public class EditorModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backs the Mode property, which holds the expected editor mode.
        /// </summary>
        private RadEditorMode mode;

        /// <summary>  Required by serialization.  </summary>
        public EditorModeVerificationDescriptor() { /*required default constructor by serialization */ }

        /// <summary>  Verifies the mode of the current RadEditor.  </summary>
        public EditorModeVerificationDescriptor(Element radEditor, RadEditorMode expected)
            : base("RadEditor", radEditor)
        {
            // The expected mode is stored as given; the IsOrIsNot setting keeps its default from
            // the base class.
            mode = expected;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl)); //Indicate the types of supported custom control
        }

        /// <summary> Current RadEditor mode. </summary>
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "Mode")]
        [Description("Current RadEditor mode.")]
        public RadEditorMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                OnPropertyChanged("Mode");
            }
        }

        /// <summary>  Provides a description for this descriptor that will be shown in the code blocks AND quick info. Should provide user friendly description.  </summary>
        protected override string Description
        {
            // Only the expected mode appears in the text, for example " mode is: Design.".
            get { return string.Format(@" mode is: {0}.",Mode.ToString()); }
        }

     
        /// <summary>  Perform the verification.  </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadEditorHtmlControl gridEditor = ControlElement.As<RadEditorHtmlControl>();
            RadEditorMode currentMode = gridEditor.Mode;
            // The comparison checks the live mode against the stored mode.
            RadEditorMode verifyMode = Mode;

            // The check fails when the match result disagrees with the IsOrIsNot setting, and both
            // modes are reported by their enum names.
            if ((currentMode == verifyMode) != (IsOrIsNot == SimpleBooleanLogic.Is))
                throw new VerificationException(targetBrowser, this, "Editor current mode verification failed", verifyMode.ToString(), currentMode.ToString());
        }

        /// <summary>  Convert this into c# code so that users can copy and past into test cases  </summary>
        public override void ToCode()
        {
            base.ToCode();
            string verifyMessage = "Editor mode verification failed";
            // The generated assertion checks the "Mode" property with the IsOrIsNot flag, and its
            // message differs slightly from the one thrown by Verify.
            ToCode(verifyMessage, typeof(RadEditorHtmlControl), "Mode", this.IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>  Return the collection of quick tasks this verification descriptor provides. Used by Telerik engine.  </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorModeQuickTask()};  //List only the types of the IQuickTask you are interested
        }
    }
}
