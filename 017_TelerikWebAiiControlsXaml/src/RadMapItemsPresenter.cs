using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Wraps a map items presenter to expose its canvas position, size and visibility.
	/// </summary>
	public class RadMapItemsPresenter
	{			
		public RadMapItemsPresenter(ItemsPresenter presenter)
		{
			this.ItemsPresenter = presenter;
		}

		public ItemsPresenter ItemsPresenter { get; private set; }

		// Return the left value of the Canvas on which the items presenter is placed
		public double CanvasLeft
		{
			get
			{
				return this.ItemsPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
			}
		}


		// Return the top value of the Canvas on which the items presenter is placed
		public double CanvasTop
		{
			get
			{
				return this.ItemsPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
			}
		}

		// Returns the width of the items presenter
		public double Width
		{
			get
			{
				// This is the set Width, not the measured size, so it can be NaN when no width was
				// set.
				return this.ItemsPresenter.Width;
			}
		}

		// Returns the height of the items presenter
		public double Height
		{
			get
			{
				return this.ItemsPresenter.Height;
			}
		}

		// Returns the visibility of the element
		public Visibility Visibility
		{
			get
			{
				return this.ItemsPresenter.Visibility;
			}
		}
	}
}
