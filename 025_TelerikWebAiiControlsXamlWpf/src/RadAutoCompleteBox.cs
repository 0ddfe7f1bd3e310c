namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Controls.Xaml;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Telerik.WebAii.Controls.Xaml;
	using Wpf = ArtOfTest.WebAii.Controls.Xaml.Wpf;

	#region RadAutoCompleteBox Elements

	/// <summary>
	/// Represents an intance of the RadAutoCompleteBox control.
	/// </summary>
	public class RadAutoCompleteBox : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadAutoCompleteBox
	{
		#region AutomationProperties
		private static AutomationProperty searchText = new AutomationProperty("SearchText", typeof(string));
		private static AutomationProperty itemsCount = new AutomationProperty("ItemsCount", typeof(int));
		#endregion

		/// <summary>
		/// Cached wrapper list; filled on first read of Boxes and dropped on every new reference so
		/// it never outlives the element it came from.
		/// </summary>
		private IList<IRadAutoCompleteBoxItem> boxes; 

		/// <summary>
		/// Constructs a RadAutoCompleteBox instance.
		/// </summary>
		public RadAutoCompleteBox()
		{
		}

		/// <summary>
		/// On reference change.
		/// </summary>
		/// <param name="reference"></param>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
			// Clearing the cache here forces Boxes to search again after the element is rebound.
			this.boxes = null;
		}

		/// <summary>
		/// Gets the inputted serch text in the AutoCompleteBox.
		/// </summary>
		public string SearchText
		{
			get { return (string)this.GetProperty(searchText); }
		}

		#region AutoCompleteBox

		#region Properties		

		/// <summary>
		/// Gets the collection of AutoCompleteBoxItems.
		/// </summary>
		public IList<IRadAutoCompleteBoxItem> Boxes
		{
			get
			{
				// The list is built once per reference; items added or removed later in the UI are
				// not seen until the reference changes.
				if(this.boxes == null)
				{
					this.boxes = new List<IRadAutoCompleteBoxItem>();
					// PART_Boxes is the template part that holds the item containers and the text
					// input.
					FrameworkElement ACBoxItemsControl = this.Find.ByName<FrameworkElement>("PART_Boxes");
					
					if (ACBoxItemsControl == null)
					{
						throw new InvalidOperationException("Unable to find the AutoCompleteBoxesItemsControl holding the RadAutoCompleteBox items.");
					}

					ACBoxItemsControl.Find.AllByType<RadAutoCompleteBoxItem>();
					
					// Each found element is cast to the interface type before being stored, so
					// callers see only the item contract.
					foreach(FrameworkElement element in ACBoxItemsControl.Find.AllByType<RadAutoCompleteBoxItem>())
					{
						this.boxes.Add(element.CastAs<IRadAutoCompleteBoxItem>());
					}						
				}

				return this.boxes;
			}
		}

		/// <summary>
		/// Gets the count of the AutoCompleteBoxItems.
		/// </summary>
		public int ItemsCount
		{
			// Counts the cached list, so it can lag behind the UI in the same way as Boxes.
			get { return this.Boxes.Count(); }
		}
		
		/// <summary>
		/// Gets a value indicating whether the AutoCompleteBox' suggestion popup is opened.
		/// </summary>
		public bool IsPopUpOpened
		{
			get
			{
				Wpf.Popup popup = XamlControlHelper.FindElementByName(this, "PART_Popup").CastAs<Wpf.Popup>();
				
				if(popup != null)
				{
					return popup.IsOpen;
				}
				else
				{
					// The {0} placeholder is never filled; the second argument becomes the
					// parameter name.
					throw new ArgumentException("The AutoCompleteBox's Popup({0}) was not found", "PART_Popup");
				}
			}
		}

		#endregion

		#region MethodDefinitions

		/// <summary>
		/// Inputs the specified text in the AutoComplete TextBox.
		/// </summary>
		/// <param name="text">The text to be input.</param>
		public void TypeText(string text)
		{
			// We write directly to the WatermarkTextBox and not the AutoCompleteBox, 
			// because the TextProperty hooks are set to the input TextBox.
			TypeText(text, false);
		}

		/// <summary>
		/// Inputs the specified text in the AutoComplete TextBox.
		/// </summary>
		/// <param name="text">The text to be input.</param>
		/// <param name="clickFirst">If true: the targeted AutoCompleteBox's TextBox will be clicked before sending keys.</param>
		public void TypeText(string text, bool clickFirst)
		{
			// We write directly to the WatermarkTextBox and not the AutoCompleteBox, 
			// because the TextProperty hooks are set to the input TextBox.
			var ACBoxItemsControl = XamlControlHelper.FindElementByName(this, "PART_Boxes").CastAs<FrameworkElement>();

			if (ACBoxItemsControl == null)
			{
				throw new InvalidOperationException("Unable to find the AutoCompleteBoxesItemsControl holding the RadAutoCompleteBox items.");
			}

			// The watermark text box sits inside PART_Boxes, so the part must be found first.
			var atb = ACBoxItemsControl.Find.ByType<RadWatermarkTextBox>();
			
			if (clickFirst)
			{
				// 10 is the key press time passed on every call; the last argument says whether
				// the box is clicked before typing.
				atb.User.TypeText(text, 10, true);
			}
			else
			{
				atb.User.TypeText(text, 10, false);
			}
		}
		#endregion

		#endregion AutoCompleteBox		
	}
	
	#endregion RadAutoCompleteBox Elements

}
