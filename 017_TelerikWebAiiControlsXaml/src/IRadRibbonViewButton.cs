/*
 * Declares a ribbon button on top of the general button contracts, adding its current size, Text1
 * and Text2, horizontal alignment, minimum height and width, and the two collapse settings. Size,
 * alignment and collapse values are strings, and the minimum sizes are doubles.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRIbbonViewButton : IRadButton, IButton, IButtonBase, IContentControl, IControl, IFrameworkElement, ITargetElement
	{
		string CurrentSize { get; }
		string Text1 { get; }
		string Text2 { get; }
		string HorizontalAlignment { get; }
		double MinHeight { get; }
		double MinWidth { get; }
		string CollapseToMedium { get; }
		string CollapseToSmall { get; }

		#region Visual properties

		/// <summary>
		/// The decorator, pressed and hover backgrounds are each read as a color here, with a
		/// matching opacity and visibility below.
		/// </summary>
		IColor BackgroundDecoratorColor { get; }
		IColor BackgroundPressedColor { get; }
		IColor BackgroundHoverColor { get; }	
		double BackgroundDecoratorOpacity { get; }
		ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundDecoratorVisibility { get; }
		double BackgroundPressedOpacity { get; }
		ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundPressedVisibility { get; }
		double BackgroundHoverOpacity { get; }
		ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundHoverVisibility { get; }

		#endregion
	}
}
