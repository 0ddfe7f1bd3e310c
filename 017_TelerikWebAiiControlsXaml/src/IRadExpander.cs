using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Interface that represents a RadExpander.
	/// </summary>
    public interface IRadExpander : ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets a Boolean value indicating that the Expander is expanded.
        /// </summary>
        bool IsExpanded { get; }

        /// <summary>
        /// Gets a value representing the value of the Header property text.
        /// </summary>
        string HeaderText { get; }

        /// <summary>
        /// Gets a value representing the horizontal alignment of the Header.
        /// </summary>
        HorizontalAlignment HorizontalHeaderAlignment { get; }

        /// <summary>
        /// Gets a value representing the vertical alignment of the Header.
        /// </summary>
        VerticalAlignment VerticalHeaderAlignment { get; }

        /// <summary>
        /// Gets a value representing the ClickMode of the Header.
        /// </summary>
        ClickMode ClickMode { get; }

        /// <summary>
        /// Gets a value representing the direction in which the Expander expands.
        /// </summary>
        ExpandDirection ExpandDirection { get; }

        /// <summary>
        /// Toggles the expander between expanded and collapsed state.
        /// </summary>
        void Toggle();
    }
}
