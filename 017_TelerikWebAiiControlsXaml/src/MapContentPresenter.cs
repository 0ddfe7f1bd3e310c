using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Wraps a map content presenter to expose its position, size and paths.
	/// </summary>
	public class MapContentPresenter : Control
	{
		public MapContentPresenter(ContentPresenter contentpresenter)
		{
			this.ContentPresenter = contentpresenter;
		}

		public ContentPresenter ContentPresenter { get; private set; }

		// Return the left value of the Canvas on which the content presenter is placed
		public double CanvasLeft
		{
			get
			{
				return this.ContentPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
			}
		}


		// Return the top value of the Canvas on which the content presenter is placed
		public double CanvasTop
		{
			get
			{
				return this.ContentPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
			}
		}

		// Returns the visibility of the element
		public Visibility Visibility
		{
			get
			{
				return this.ContentPresenter.Visibility;
			}
		}

		// Returns the actual height of the current control
		public double ContentPresenterHeight
		{
			get
			{
				// Height and width are read from the wrapped presenter.
				return this.ContentPresenter.ActualHeight;
			}
		}

		// Returns the actual width of the current control
		public double ContentPresenterWidth
		{
			get
			{
				return this.ContentPresenter.ActualWidth;
			}
		}

		public IList<RadMapPath> Paths
		{
			get
			{
				// Builds a new list of wrappers on each read.
				return this.ContentPresenter.Find.AllByType<Path>()
							.Select(path => new RadMapPath(path))
							.ToList();
			}
		}
	}
}
