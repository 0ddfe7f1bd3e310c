/*
 * Picks width or height; Width, declared first, is the default value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.TestingFramework.Wpf
{
	public enum RatioCanvasDimension
	{
		Width,
		Height
	}
}
