/*
 * Checks that a RadToolBar item is, or is not, at a given index. The element constructor names the
 * control "RadToolBarItem" and registers the item control type under it. Verify reads the live
 * item's Index and throws VerificationException on a mismatch. ToCode emits the same assertion
 * after base generation, and GetQuickTasks offers an index quick task.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;


using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
	#region ToolBarItemIndexVerificationDescriptor

	[Serializable]
    [DataContract(Name="ToolBarItemIndexVerificationDescriptor")]
	public class ToolBarItemIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor 
	{
        /// <summary>
        /// The parameterless form registers no control type.
        /// </summary>
        public ToolBarItemIndexVerificationDescriptor() { }
        public ToolBarItemIndexVerificationDescriptor(Element item, int index)
			: base("RadToolBarItem", item)
		{
			// Init members:
            this.index = index;

			this.TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItemHtmlControl));
		}
		#region Properties
		[Category("Behavior")]
		[Description("Get or set the index of the item to validate.")]
        [DataDriven]
		[DataMember(Name="ItemIndex")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

		protected override string Description
		{
            // Example: Is with index 3 gives "index is '3' ", trailing space included.
            get { return string.Format("index {0} '{1}' ", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ItemIndex); }
		}

		#endregion
		#region Method Overrides

        public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
        {
			RadToolBarItemHtmlControl item = this.ControlElement.As<RadToolBarItemHtmlControl>();

			// The check fails when the mode is Is and the indexes differ, or IsNot and they match.
			// E.g. IsNot, ItemIndex 3, actual 3 throws with expected "not 3" and actual "3".
			int actualResult = item.Index;

			// Evaluate result
			if((IsOrIsNot == SimpleBooleanLogic.Is && actualResult != ItemIndex) ||
				(IsOrIsNot == SimpleBooleanLogic.IsNot && actualResult == ItemIndex))
			{
                string expected = IsOrIsNot == SimpleBooleanLogic.Is ? ItemIndex.ToString() : "not " + ItemIndex;
				string info = "ToolBar item index verification failed";
				throw new VerificationException(targetBrowser, this, info, expected, actualResult.ToString());
			}
		}

        public override void ToCode()
		{
			base.ToCode();
			// Same failure text as Verify, passed along with the expected index and whether the
			// check is Is.
			string info = "ToolBar item index verification failed";

			// Write the performed actions in code:
			ToCode(info, typeof(RadToolBarItemHtmlControl), "Index", this.ItemIndex, IsOrIsNot == SimpleBooleanLogic.Is);
		}

		#endregion

        #region Private Members and Properties

        private int index;
        #endregion

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemIndexQuickTask() };
        }
    }

	#endregion
}
