/*
 * Verifies the number of items in a panel bar, counting either all items or only the root items as
 * PanelItemsType selects. The constructor, or the serialized properties, supply the count and
 * type. Verify reads the matching collection's Count from the panel bar control and applies the is
 * / is-not rule to ItemsCount. ToCode writes the same check against AllItems.Count or
 * RootItems.Count. Both constructors register the panel bar control type.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;



namespace Telerik.Web.UI.Translators.RadPanelBar
{
    #region PanelBarItemsCountVerificationDescriptor
    [System.Serializable, DataContract(Name="PanelBarItemsCountVerificationDescriptor")]   
    [RuleEditor("PanelBar Items Count", typeof(PanelBarItemsCountVerificationRuleEditor))]   
    public class PanelBarItemsCountVerificationDescriptor 
               : IsOrIsNotVerificationDescriptor
    {
        private int count;
        /// <summary>
        /// Selects which collection Verify counts and which member path ToCode emits.
        /// </summary>
        private PanelItemType type;

        #region Constructors
        public PanelBarItemsCountVerificationDescriptor() 
                    : base()
        {	
            base.TargetsCustomControlTypes.Add(ControlName, typeof( RadPanelBarHtmlControl ));
        }

        /// <summary>
        /// Uses the base constructor that takes only the element; ControlName is used for the type
        /// mapping below.
        /// </summary>
        public PanelBarItemsCountVerificationDescriptor(Element panelBarElement, 
                 int count, PanelItemType type)
                : base(panelBarElement)
        {
            this.count = count;
            this.type = type;

            base.TargetsCustomControlTypes.Add(ControlName, typeof( RadPanelBarHtmlControl ));
        }
        #endregion

        #region Design-time Properties                  
        [DataMember(Name="ItemsCount")]
        [Description("Get or set the ItemsCount to validate.")]
        [DataDriven]
        [Category("Behavior")]
        public int ItemsCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ItemsCount");
            }
        }

        [DataMember(Name="PanelItemsType")]
        [Description("The PanelBar items type.")]
        [DataDriven]
        [Category("Behavior")]
        public PanelItemType PanelItemsType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("PanelItemType");
            }
        }
        #endregion

        protected override String Description
        {
            get
            {
                // Example: All, Is and 12 give "all items count is 12". A type outside All and
                // Root falls through to the fixed text at the end.
                switch (this.PanelItemsType)
                {
                    case PanelItemType.All:
                        return string.Format("all items count {0} {1}", 
                                                IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                                ItemsCount);

                    case PanelItemType.Root:
                        return string.Format("root items count {0} {1}", 
                                                IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                                ItemsCount);
                }

                return "unimplemented type";
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadPanelBarHtmlControl control = ControlElement.As<RadPanelBarHtmlControl>();
            // Starts at 0, so a type that no case matches is compared as an empty count.
            int actualItemCount = 0;

            switch (PanelItemsType)
            {
                case PanelItemType.All:
                    actualItemCount = control.AllItems.Count;
                    break;


                case PanelItemType.Root:
                    actualItemCount = control.RootItems.Count;
                    break;
            }
            
            // Example: ItemsCount 5, type Root and 5 root items pass under Is; under IsNot they
            // throw with expected "not 5" and actual "5".
            if ((IsOrIsNot == SimpleBooleanLogic.Is && ItemsCount != actualItemCount) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && ItemsCount == actualItemCount))
            {
                string expected = IsOrIsNot == SimpleBooleanLogic.Is ? ItemsCount.ToString() : "not " + ItemsCount;
                throw new VerificationException(targetBrowser, this, "PanelBar all items count verification failed",
                                                                     expected, actualItemCount.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers two quick tasks, one for root items and one for all items.
            return new IQuickTask[] { new PanelBarRootItemsCountQuickTask(), new PanelBarAllItemsCountQuickTask() };
        }
        
        public override void ToCode()
        {
            base.ToCode();

            string verificationName = "PanelBar all items count verification failed";

            // For a type other than All or Root, only the base output is written and no comparison
            // follows.
            switch (this.PanelItemsType)
            {
                case PanelItemType.All:
                    // The member path is given as a dotted string, so it must match the control's
                    // collection property followed by Count.
                    ToCode(verificationName, typeof(RadPanelBarHtmlControl), "AllItems.Count", ItemsCount, (this.IsOrIsNot == SimpleBooleanLogic.Is));
                    break;

                case PanelItemType.Root:
                    ToCode(verificationName, typeof(RadPanelBarHtmlControl), "RootItems.Count", ItemsCount, (this.IsOrIsNot == SimpleBooleanLogic.Is));
                    break;
            }
        }
    }
    #endregion
}
