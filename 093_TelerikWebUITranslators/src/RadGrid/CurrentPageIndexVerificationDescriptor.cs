/*
 * Describes a serializable check that a grid table's current page index is, or is not, a given
 * value. The expected index comes from the constructor or from the data-driven PageIndex property.
 * Verify reads CurrentPageIndex from the grid table control and throws on a mismatch. ToCode emits
 * the same comparison with the same failure message.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadGrid
{
	[Serializable()]
	[DataContract(Name = "CurrentPageIndexVerificationDescriptor")]
	public class CurrentPageIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Fields

		private int index;

		#endregion

		#region Constructors

		public CurrentPageIndexVerificationDescriptor(Element gridTable, int pageIndex)
			:
			base("RadGridTable", gridTable)
		{
			this.index = pageIndex;

			this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridTableViewHtmlControl));
		}

		/// <summary>
		/// Leaves the index at 0 and registers no custom control type.
		/// </summary>
		public CurrentPageIndexVerificationDescriptor() { }
		#endregion

		#region Properties
		[DataMember(Name="PageIndex")]
		[Category("Behavior")]
		[Description("The current page index.")]
		[DataDriven]
		public int PageIndex
		{
			get { return this.index; }
			set
			{
				this.index = value;
				this.OnPropertyChanged("PageIndex");
			}
		}

		protected override string Description
		{
			get
			{
				// Example: IsNot with PageIndex 2 gives "current page index is not '2'.".
				return string.Format("current page index {0} '{1}'.",
															this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
															this.PageIndex);
			}
		}
		#endregion

		#region Methods
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new CurrentPageIndexQuickTask() };
		}

		public override void Verify(Browser targetBrowser)
		{
			RadGridTableViewHtmlControl gridControl = this.ControlElement.As<RadGridTableViewHtmlControl>();

			int actualPageIndex = gridControl.CurrentPageIndex;

			// Is fails on any difference, and IsNot fails only on equality. Example: expected 0
			// and live 1 passes under IsNot and fails under Is.
			bool failed = this.IsOrIsNot == SimpleBooleanLogic.Is ? (this.PageIndex != actualPageIndex) : (this.PageIndex == actualPageIndex);

			if (failed)
			{
				string message = "RadGridTable: current page index verification failed";

				// The failure shows "2" or "not 2" as expected and the live index as actual.
				string expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is ? this.PageIndex.ToString() : "not " + this.PageIndex;

				throw new VerificationException(targetBrowser,
				                                this,
				                                message,
				                                expectedValue,
				                                actualPageIndex.ToString());
			}
		}

		public override void ToCode()
		{
			base.ToCode();

			string message = "RadGridTable: current page index verification failed";

			// "CurrentPageIndex" is passed as a string, so it must keep matching the property
			// Verify reads on the grid table control.
			this.ToCode(message,
                               typeof(RadGridTableViewHtmlControl),
                               "CurrentPageIndex",
			                   this.PageIndex,
			                   IsOrIsNot == SimpleBooleanLogic.Is);
		}
		#endregion
	}
}
