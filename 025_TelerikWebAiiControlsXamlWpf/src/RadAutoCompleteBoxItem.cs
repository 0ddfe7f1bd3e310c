namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using System;
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Controls.Xaml;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Wpf = ArtOfTest.WebAii.Controls.Xaml.Wpf;

	#region RadAutoCompleteBoxItem Element

	/// <summary>
	/// Represents an intance of the RadAutoCompleteBoxItem control.
	/// </summary>
	public class RadAutoCompleteBoxItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadAutoCompleteBoxItem
	{
		/// <summary>
		/// Constructs a RadAutoCompleteBoxItem instance.
		/// </summary>
		public RadAutoCompleteBoxItem()
		{
		}
		
		#region AutoCompleteBoxItem
		#region Properties

		/// <summary>
		/// Gets the UIElement instance corresponding to the ContentPresenter element.
		/// </summary>
		public Wpf.ContentPresenter ContentPresenterElement
		{
			get
			{
				Wpf.ContentPresenter contentPresenter = XamlControlHelper.FindElementByName(this, "contentPresenter").CastAs<Wpf.ContentPresenter>();
				if (contentPresenter != null)
				{
					return contentPresenter;
				}
				else
				{
					// Thrown when the template lacks the part, so the empty-string branch in Text
					// is reached only if the cast yields null without this throw.
					throw new ArgumentException("The AutoCompleteBoxItem's ContentPresenter({0}) was not found", "contentPresenter");
				}
			}
		}

		/// <summary>
		/// The text of the AutoCompleteBoxItem. This is the black text seen next to a Delete Item Button.
		/// </summary>
		public override string Text
		{
			get
			{
				FrameworkElement contentPresenter = this.ContentPresenterElement;

				if (contentPresenter == null)
				{
					return string.Empty;
				}
				else
				{
					// Reads the text of the TextBlock shown by the presenter.
					return contentPresenter.TextBlockContent;
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Clicks the Delete(Red X) button, associated to a RadAutoCompleteBoxItem
		/// </summary>
		public void DeleteItem()
		{
			// Throws rather than silently doing nothing when the template has no remove button.
			RadButton removeItemButton = XamlControlHelper.FindElementByName(this, "RemoveItemButton").CastAs<RadButton>();

			if (removeItemButton != null)
			{
				removeItemButton.User.Click();
			}
			else
			{
				throw new ArgumentException("AutoCompleteBoxItem's RemoveItemButton({0}) was not found", "RemoveItemButton");
			}
		}
		#endregion
		#endregion AutoCompleteBoxItem
	}

	#endregion RadAutoCompleteBoxItem Element
}
