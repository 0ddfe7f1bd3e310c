/*
 * Verifies that a RadToolBar has, or does not have, a given number of items, counting either all
 * items or only root items. Both constructors register RadToolBarHtmlControl as the control type
 * behind ControlName. Verify counts items on that control and compares the count with ItemsCount
 * under IsOrIsNot. ToCode hands the same comparison to a base-class ToCode overload as a property
 * path, and two quick tasks are offered, for root and all item counts.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Reflection.Emit;

using ArtOfTest.WebAii.Core;
using Core = ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Exceptions;
using VerificationException = ArtOfTest.WebAii.Design.Exceptions.VerificationException;
using Design = ArtOfTest.WebAii.Design;

using Telerik.Web.UI.Translators.Common;

using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    [Serializable]
    [DataContract(Name = "ToolBarItemsCountVerificationDescriptor")]
    [RuleEditor("ToolBar Items Count", typeof(ToolBarItemsCountVerificationRuleEditor))]
    public class ToolBarItemsCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        #region Accessible

        private int count;
        /// <summary>
        /// Chooses whether AllItems or RootItems is counted, and both Description and Verify branch
        /// on it.
        /// </summary>
        private ToolBarItemsType type;

        public ToolBarItemsCountVerificationDescriptor()
            : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarHtmlControl));
        }
        public ToolBarItemsCountVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element toolBarElement,
            int count, ToolBarItemsType type)
            : base(toolBarElement)
        {
            this.count = count;
            this.type = type;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarHtmlControl));
        }

        [Description("Get or set the ToolBar items count to validate."),
        Category("Behavior"),
        DataMember(Name="ItemsCount")]
        public int ItemsCount
        {
            get
            {
                return this.count;
            }
            set
            {
                count = value;
                OnPropertyChanged("ItemsCount");
            }
        }

        [DataMember(Name="ToolBarItemsType"),
        Description("The type of toolbar items"),
        Category("Behavior"), DataDriven]
        public ToolBarItemsType ToolBarItemsType 
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                OnPropertyChanged("ToolBarItemsType");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: Root, Is and ItemsCount 3 give root items count is 3. Any type besides
                // All and Root gives not implemented type.
                switch (this.ToolBarItemsType)
                {
                    case ToolBarItemsType.All:
                        return string.Format("all items count {0} {1}",
                            IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                            this.ItemsCount);
                    case ToolBarItemsType.Root:
                        return string.Format("root items count {0} {1}",
                            IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                            this.ItemsCount);
                    default:
                        return "not implemented type";
                }
            }
        }

        #region Verify Implementation

        public override void Verify(Core.Browser targetBrowser)
        {
            RadToolBarHtmlControl control = ControlElement.As<RadToolBarHtmlControl>();

            // Starts at 0 and stays 0 for a type other than All or Root, so the check then
            // compares ItemsCount against zero.
            int count = 0;

            switch (ToolBarItemsType)
            {
                case ToolBarItemsType.All:
                    count = control.AllItems.Count;
                    break;
                case ToolBarItemsType.Root:
                    count = control.RootItems.Count;
                    break;
                default:
                    break;
            }

            // Fails when Is is chosen and the counts differ, or when IsNot is chosen and they
            // match. Example: Is with ItemsCount 5 and 4 items found throws with expected 5 and
            // actual 4. IsNot with ItemsCount 5 and 5 items found throws with expected not 5.
            if ((IsOrIsNot == SimpleBooleanLogic.Is && this.ItemsCount != count) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && this.ItemsCount == count))
            {
                string expected = IsOrIsNot == SimpleBooleanLogic.Is ? ItemsCount.ToString() :
                                    "not " + this.ItemsCount;
                throw new VerificationException(targetBrowser, this,
                    string.Format("ToolBar items count verification failed"),
                                        expected, count.ToString());
            }
        }

        #endregion

        public override void ToCode()
        {
            base.ToCode();

            //Message for failure
            string message = "ToolBar items count verification failed";

            // Passes the failure message, the control type, the property path to count, the
            // expected value and whether equality is wanted. A type other than All or Root emits
            // only what base.ToCode produced.
            switch (this.ToolBarItemsType)
            {
                case ToolBarItemsType.All:
                    ToCode(message,
                           typeof(RadToolBarHtmlControl), "AllItems.Count", this.ItemsCount, IsOrIsNot == SimpleBooleanLogic.Is);
                    break;

                case ToolBarItemsType.Root:
                    ToCode(message,
                           typeof(RadToolBarHtmlControl), "RootItems.Count", this.ItemsCount, IsOrIsNot == SimpleBooleanLogic.Is);
                    break;
                default:
                    break;
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers the root count and the all count checks as quick tasks, in that order.
            return new IQuickTask[]
                    {
                        new ToolBarRootItemsCountQuickTask(),
                        new ToolBarAllItemsCountQuickTask()
                    };
        }
        #endregion
    }
}
