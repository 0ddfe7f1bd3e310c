/*
 * Declares a rich text box whose content reads as plain text, XAML or HTML, with document
 * statistics and mouse, typing and selection input.
 */
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Xaml.Documents;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRichTextBox : IControl, IFrameworkElement, ITargetElement
	{
		string Text { get; }
		string Xaml { get; }
		string Html { get; }

		IDocumentStatisticsInfo GetStatisticsInfo();

		/// <summary>
		/// Both click and select come as a System.Drawing.Point overload and an overload with the
		/// same coordinates as separate ints.
		/// </summary>
		void MouseClick(MouseClickType clickType, Point clickPoint);
		void MouseClick(MouseClickType clickType, int x, int y);

		void TypeText(string text, int keyPressTime);

		void Select(Point fromPoint, Point toPoint);
		void Select(int fromPointX, int fromPointY, int toPointX, int toPointY);
	}
}
