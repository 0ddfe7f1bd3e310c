/*
 * Checks one boolean state of a RadToolBar item, Visible, Enabled or Focused, against an
 * is-or-is-not expectation. The item is identified by its index among its siblings. Changing
 * ItemIndex once it holds a real value re-points ControlElement to the sibling at the new index.
 * Verify reads the chosen property from the live item, and ToCode emits a check on the property
 * whose name equals the state's name.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
	#region ToolBarItemState

	/// <summary>
    /// Determines the state of an item
	/// </summary>
	public enum ToolBarItemState
	{
		/// <summary>
		/// These names must match RadToolBarItemHtmlControl property names, because ToCode uses
		/// ItemState.ToString() as the property to check.
		/// </summary>
		Visible,
		Enabled,
		Focused
	}
	#endregion

	#region ToolBarItemStateVerificationDescriptor

	[Serializable]
    [DataContract(Name="ToolBarItemStateVerificationDescriptor")]
	[RuleEditor("ToolBarItem State", typeof(ToolBarItemStateVerificationRuleEditor))]
	public class ToolBarItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
        /// <summary>
        /// Registers the control type under whatever ControlName the base holds, even with no
        /// element.
        /// </summary>
        public ToolBarItemStateVerificationDescriptor()
        { 
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItemHtmlControl));
        }

        public ToolBarItemStateVerificationDescriptor(Element item, ToolBarItemState type, int index, bool value)
            : base("RadToolBarItem", item)
        {
            // Init members:
            itemState = type;
            this.itemIndex = index;
            // The boolean becomes the expectation: true means the state must hold, false that it
            // must not.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItemHtmlControl));
        }
		#region Properties
		[Category("Behavior")]
		[DataMember(Name="ItemState")]
        [Description("Get or set the state of the item to validate.")]
		public ToolBarItemState ItemState
		{
			get { return itemState; }
			set
			{
				this.itemState = value;
				OnPropertyChanged("ItemState");
			}
		}

        [ReadOnly(true)]
        [DataMember(Name="ItemIndex")]
        [Category("Behavior")]
        [DataDriven]
        [Description("Get or set the index of the item.")]
        public int ItemIndex
        {
            get { return itemIndex; }
            set
            {
                int oldValue = itemIndex;
                itemIndex = value;
                // -1 counts as no previous index. A change away from -1, or to the same value,
                // never moves the element; e.g. changing 1 to 3 calls UpdateElement(3).
                OnPropertyChanged("ItemIndex", oldValue != -1 && oldValue != itemIndex);
            }
        }

		protected override string Description
		{
			// Example: index 2, Is, Focused gives: '2' is 'Focused'.
			get { return string.Format("'{0}' {1} '{2}'", ItemIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ItemState.ToString()); }
		}

		#endregion
		#region Method Overrides

        public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
        {
			RadToolBarItemHtmlControl item = this.ControlElement.As<RadToolBarItemHtmlControl>();
			// Stays false if ItemState is outside the three handled values.
			bool actualResult = false;
			switch(ItemState)
			{
				case ToolBarItemState.Enabled:
					actualResult = item.Enabled;
					break;
				case ToolBarItemState.Focused:
                    actualResult = item.Focused;
					break;
				case ToolBarItemState.Visible:
                    actualResult = item.Visible;
					break;
			}

			bool expected = IsOrIsNot == SimpleBooleanLogic.Is;

			// Evaluate result
			if(expected != actualResult)
			{
				string info = string.Format("RadToolBar item '{0}' state '{1}' verification failed", ItemIndex, ItemState);
				throw new VerificationException(targetBrowser, this, info, expected.ToString(), actualResult.ToString());
			}
		}

        public override void ToCode()
		{
			base.ToCode();
			string info = string.Format("RadToolBar item '{0}' state '{1}' verification failed", ItemIndex, ItemState);
            // The state name is used as the property name, e.g. Enabled checks the item's Enabled.
            // The expected value passed is always true, and the Is flag decides the sense.
            string property = ItemState.ToString();

			// Write the performed actions in code:
            ToCode(info, typeof(RadToolBarItemHtmlControl), property, true, IsOrIsNot == SimpleBooleanLogic.Is);
		}

		#endregion

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            { 
                new ItemFocusedQuickTask(), 
                new ItemEnabledQuickTask() 
            };
        }

        /// <summary>
        /// Finds the sibling through the current item's parent: a top-level item (Level 0) looks in
        /// the toolbar's RootItems, a nested one in its parent item's Items. newIndex must be a
        /// valid position in that collection.
        /// </summary>
        public void UpdateElement(int newIndex)
        {
            RadToolBarItemHtmlControl item = ControlElement.As<RadToolBarItemHtmlControl>();
            RadToolBarItemHtmlControl newItem = item.Level == 0
                ? item.Parent<RadToolBarHtmlControl>().RootItems[newIndex]
                : item.Parent<RadToolBarItemHtmlControl>().Items[newIndex];

            // Only the element changes; the stored index and other settings stay as they are.
            ControlElement = newItem.BaseElement;
        }

        /// <summary>
        /// Raises the normal notification first, then moves the element only for an ItemIndex
        /// change flagged as an element change.
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool elementChange)
        {
            base.OnPropertyChanged(propertyName);
            if ("ItemIndex".Equals(propertyName))
            {
                if (elementChange)
                {
                    UpdateElement(ItemIndex);
                }
            }
        }

        #region Private Members and Properties

        private ToolBarItemState itemState;
        private int itemIndex;
        #endregion
	}

	#endregion
}
