/*
 * Gives access to a pivot field list. It holds the field tree and the four boxes (report filter,
 * row labels, column labels, values), and offers user actions: defer layout, update, and dragging
 * a field between boxes.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
namespace Telerik.WebAii.Controls.Xaml
{
	public class RadPivotFieldList : Control,IRadPivotFieldList
	{
		/// <summary>
		/// Holds only the box that was looked up last; the box getters overwrite it and never read
		/// it.
		/// </summary>
		private IRadPivotFieldBox FieldBox;
		private IRadPivotFieldListTree FieldTree;

		public RadPivotFieldList()
		{
		}

		public override string XamlTag
		{
			get
			{
				return "radpivotfieldlist";
			}
		}

		public IRadPivotFieldListTree FieldListTree
		{
			get
			{
				// The tree is found once and then cached.
				if(FieldTree == null)
					FieldTree = Find.ByName("PART_Fields").As<RadPivotFieldListTree>();
				return FieldTree;
			}
		}

		public IRadPivotFieldBox ReportFilter
		{
			get
			{
				// Runs a new name lookup on every read; ReportFilter, RowLabels, ColumnLabels and
				// Values all work this way.
				FieldBox = Find.ByName("ReportFilter").As<RadPivotFieldBox>();
				return FieldBox;
			}
		}

		public IRadPivotFieldBox RowLabels
		{
			get
			{
				FieldBox = Find.ByName("RowLabels").As<RadPivotFieldBox>();
				return FieldBox;
			}
		}

		public IRadPivotFieldBox ColumnLabels
		{
			get
			{
				FieldBox = Find.ByName("ColumnLabels").As<RadPivotFieldBox>();
				return FieldBox;
			}
		}

		public IRadPivotFieldBox Values
		{
			get
			{
				FieldBox = Find.ByName("Values").As<RadPivotFieldBox>();
				return FieldBox;
			}
		}

		public void ToggleDeferLayoutUpdate()
		{
			// Finds the checkbox by its visible label text, so a change to that text stops this
			// lookup.
			Find.ByTextContent("Defer Layout Update").As<CheckBox>().Toggle();
		}

		public void UpdateGrid()
		{
			Find.ByName("PART_UpdateButton").User.Click();
		}

		public void DragFieldBoxItem(string FieldName, IRadPivotFieldBox SourceList, IRadPivotFieldBox TargetList)
		{
			// Compares text exactly and is case-sensitive. It drags only the first match to the
			// target box and then stops; if nothing matches, nothing happens.
			foreach (Telerik.WebAii.Controls.Xaml.RadPivotFieldBoxItem item in SourceList.FieldBoxItems)
			{
				if(item.Text == FieldName)
				{
					item.CastAs<FrameworkElement>().User.DragTo(TargetList.CastAs<FrameworkElement>());
					return;
				}
			}
		}
	}
}
