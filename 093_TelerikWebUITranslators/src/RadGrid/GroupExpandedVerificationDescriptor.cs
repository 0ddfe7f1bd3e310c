using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Descriptor for grid group.
    /// </summary>
    [Serializable()]
    [DataContract(Name="GroupExpandedVerification")]
    public class GroupExpandedVerificationDescriptor: IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backs the Text property; it labels the descriptor and is never checked during
        /// verification.
        /// </summary>
        private string text;

        /// <summary>  Verifies the IsExpanded state of the current element.  </summary>
        public GroupExpandedVerificationDescriptor(Element groupHeader, bool isExpanded, string text): base("RadGridGroup", groupHeader)
        {
            // The recorded expanded flag is stored as Is or IsNot, so true becomes "is expanded"
            // and false becomes "is not expanded".
            IsOrIsNot = isExpanded ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.text = text;
            // The control name key is "RadGridGroup", set by the base constructor call above.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupHeaderHtmlControl)); //Indicate the types of supported custom control
        }

        /// <summary>  Required by serialization.  </summary>
        public GroupExpandedVerificationDescriptor() { /*required default constructor by serialization */ }

        /// <summary> The group header text. </summary>
        [DataDriven]
        [DataMember(Name = "Text")]
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The group header text.")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>  Provides a description for this descriptor that will be shown in the code blocks AND quick info. Should provide user friendly description.  </summary>
        protected override string Description
        {
            // For example, a header "Country: USA" recorded as collapsed reads "'Country: USA' is
            // not expanded.".
            get { return string.Format("'{0}' {1} expanded.", Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        /// <summary>  Return the collection of quick tasks this verification descriptor provides. Used by Telerik engine.  </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupExpandedQuickTask() };  //List only the types of the IQuickTask you are interested
        }

        /// <summary>  When the user wants to verify this descriptors verification,
        /// you are responsible for doing the verification here.<remarks>If the verification fails,
        /// you must throw a user friendly <see cref="VerificationException"/>  </remarks>  </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadGridGroupHeaderHtmlControl groupHeader = ControlElement.As<RadGridGroupHeaderHtmlControl>(); //Cast to the appropriate type since we know this element is what we claimed it was in the 'Include' attribute section
            bool isExpanded = groupHeader.Expanded;
            // The expected state is derived only from IsOrIsNot; Is means the group must be
            // expanded and IsNot means it must be collapsed.
            bool verifiedIs = IsOrIsNot == SimpleBooleanLogic.Is;

            //Perform verification
            if (verifiedIs != isExpanded)
                throw new VerificationException(targetBrowser, this, "RadGridGroup: expanded verification failed!", verifiedIs.ToString(), isExpanded.ToString());

            //Otherwise verification passed, continue to next descriptor
        }

        /// <summary>  Convert this into c# code so that users can copy and past into test cases  </summary>
        public override void ToCode()
        {
            // The base call must run first so its output precedes the generated assertion.
            base.ToCode();
            string verifyMessage = "RadGridGroup: expanded verification failed!";
            // The message text matches the one thrown by Verify, so generated code and playback
            // fail with the same words.
            ToCode(verifyMessage, typeof(RadGridGroupHeaderHtmlControl), "Expanded", IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
