/*
 * Contract for a button group that lists its items as IRadButtonGroupItem values.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadButtonGroup : IControl
    {
        IList<IRadButtonGroupItem> RadButtonGroupItems { get; }
    }
}
