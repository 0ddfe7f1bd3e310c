/*
 * Describes a tile list control whose tiles are exposed through a single dictionary.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

    using System.Collections;
    using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	public interface IRadTileList : IControl
	{
        /// <summary>
        /// Tiles are keyed by int, so lookups go by key rather than by list position.
        /// </summary>
        IDictionary<int, ITile> Tiles { get; }
    }
}
