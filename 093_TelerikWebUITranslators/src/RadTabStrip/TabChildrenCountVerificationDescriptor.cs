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

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    /// <summary>
    /// Descriptor for TabChildrenCountVerificationDescriptor.
    /// </summary>
    [Serializable()]
    [DataContract(Name="TabChildrenCountVerificationDescriptor")]
    public class TabChildrenCountVerificationDescriptor: IsOrIsNotVerificationDescriptor
    {
        private int count;
        /// <summary>
        /// The tab text only labels the descriptor; Verify does not compare it.
        /// </summary>
        private string tabText;

        /// <summary>  Verifies the ChildrenCount of the current tab element.  </summary>
        public TabChildrenCountVerificationDescriptor(Element tabElement, int count, string text): base("Tab", tabElement)
        {
            // The recorded child count becomes the expected value; IsOrIsNot keeps its base
            // default.
            this.count = count;
            tabText = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTabHtmlControl)); //Indicate the types of supported custom control
        }

        /// <summary>  Required by serialization.  </summary>
        public TabChildrenCountVerificationDescriptor() { /*required default constructor by serialization */ }

        /// <summary> Get or set the tab text. </summary>
        [DataDriven]
        [DataMember(Name = "TabText")]
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("Get or set the tab text.")]
        public string TabText
        {
            get { return tabText; }
            set
            {
                tabText = value;
                OnPropertyChanged("TabText");
            }
        }

        /// <summary> Get or set the tabs count of the tab. </summary>
        [DataDriven]
        [DataMember(Name = "TabsCount")]
        [Category("Behavior")]
        [Description("Get or set the tabs count of the tab.")]
        public int TabsCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("TabsCount");
            }
        }

        /// <summary>  Provides a description for this descriptor that will be shown in the code blocks AND quick info. Should provide user friendly description.  </summary>
        protected override string Description
        {
            // For example, "'Products' tabs count is '3'".
            get { return string.Format("'{0}' tabs count {1} '{2}'", TabText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", TabsCount); }
        }

        /// <summary>  When the user wants to verify this descriptors verification,
        /// you are responsible for doing the verification here.<remarks>If the verification fails,
        /// you must throw a user friendly <see cref="VerificationException"/>  </remarks>  </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadTabHtmlControl tab = ControlElement.As<RadTabHtmlControl>(); 
            // Only the direct child tabs of this tab are counted; a tab with no children gives 0.
            int elActual = tab.Tabs.Count;

            //Perform verification
            bool verificationPassed = IsOrIsNot == SimpleBooleanLogic.Is ? elActual == TabsCount : elActual != TabsCount;

            if (verificationPassed == false)
            {
                // For IsNot, the expected value is reported as, for example, "not 3".
                string valueExpected = IsOrIsNot == SimpleBooleanLogic.Is ? TabsCount.ToString() : "not " + TabsCount;
                throw new VerificationException(targetBrowser, this, "Tab children count verification failed", valueExpected, elActual.ToString());
            }

            //Otherwise verification passed, continue to next descriptor
        }

        /// <summary>  Convert this into c# code so that users can copy and past into test cases  </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The "Tabs.Count" path is emitted as the property to check, matching what Verify
            // reads.
            ToCode("Tab children count verification failed", typeof(RadTabHtmlControl), "Tabs.Count", TabsCount, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// Return the collection of quick tasks this verification descriptor provides. Used by Telerik engine.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // The quick task that offers this descriptor is named TabChildrenCount.
            return new IQuickTask[] { new TabChildrenCount() };  //List only the types of the IQuickTask you are interested
        }
    }
}
