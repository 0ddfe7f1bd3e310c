using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// A Xaml flavor of the Telerik RadFluidContentControl control.
	/// </summary>
	public class RadFluidContentControl : ContentControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RadFluidContentControl" /> class.
		/// </summary>
		public RadFluidContentControl()
		{
		}

		/// <summary>
		/// Gets a value indicating the application state of the configured <see cref="RadFluidContentControl" />.
		/// </summary>
		/// <value>One of the three possible application states - <see cref="FluidContentControlState.Large" />,
		/// <see cref="FluidContentControlState.Normal" /> or <see cref="FluidContentControlState.Small" />.</value>
		public FluidContentControlState State
		{
			get
			{
				// Checked from smallest to largest; the first visible presenter decides, and Large
				// is the fallback when neither Small nor Normal is visible.
				if (!IsPresenterVisible(SmallContentPresenter))
				{
					if (!IsPresenterVisible(NormalContentPresenter))
					{
						return FluidContentControlState.Large;
					}

					return FluidContentControlState.Normal;
				}

				return FluidContentControlState.Small;
			}
		}

		/// <summary>
		/// Gets the small size content area.
		/// </summary>
		/// <value>The small size content area.</value>
		public ContentPresenter SmallContentPresenter
		{
			get
			{
				return Find.ByName<ContentPresenter>("SmallContent");	
			}
		}

		/// <summary>
		/// Gets the normal size content area.
		/// </summary>
		/// <value>The normal size content area.</value>
		public ContentPresenter NormalContentPresenter
		{
			get
			{
				return Find.ByName<ContentPresenter>("NormalContent");
			}
		}

		/// <summary>
		/// Gets the large size content area.
		/// </summary>
		/// <value>The large size content area.</value>
		public ContentPresenter LargeContentPresenter
		{
			get
			{
				return Find.ByName<ContentPresenter>("LargeContent");
			}
		}

		private static bool IsPresenterVisible(ContentPresenter presenter)
		{
			if (presenter == null)
			{
				return false;
			}

			// Full opacity is required, so a presenter that is mid-fade (for example Opacity 0.5)
			// counts as hidden.
			return presenter.ComputedVisibility == Visibility.Visible && presenter.Opacity == 1;
		}
	}
}
