/*
 * Exposes a range bar series for test automation: each Border found beneath it becomes a
 * ChartViewBarItem, alongside its Panel.ZIndex and xaml tag.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
  public class RangeBarSeries : ContentControl {
    // Properties
    public System.Collections.Generic.IList<Telerik.WebAii.Controls.Xaml.Wpf.ChartViewBarItem> RangeBars {
	  get {
         // The search reruns on every read, so results follow the current visual tree.
         return (from Border border in base.Find.AllByType<Border>() select new ChartViewBarItem(border)).ToList();
	  }
	}

	public int ZIndex {
	  get {
		return base.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
	  }
	}

	public int RangeBarCount {
	  get {
		// Rebuilds the whole RangeBars list just to count it.
		return this.RangeBars.Count;
	  }
	}

	public override string XamlTag {
	  get {
		return "rangebarseries";
	  }
	}

	// Methods
	public override void AssignReference(AutomationReference reference) {
	  base.AssignReference(reference);
	}
  }
}
