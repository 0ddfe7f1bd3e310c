/*
 * Exposes a ribbon backstage only as a list of its items.
 */
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonBackstage
	{
		IList<IRadRibbonBackstageItem> RadRibbonBackstageItems { get; }
	}
}
