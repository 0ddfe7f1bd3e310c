/*
 * Describes a task element by its read-only title and progress.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion
    
    public interface ITask : IControl
    {
        /// <summary>
        /// Progress is a double, and this interface does not fix its range.
        /// </summary>
        double Progress { get; }

        string Title { get; }
    }
}
