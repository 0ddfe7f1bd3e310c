/*
 * Registers the sparkline translators as one Silverlight control group named 'Sparkline', with its
 * icon taken from the project resources.
 */
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
	public class SparklinesGroup : RadControlTranslatorGroup
	{
		public override string ControlName
		{
			get { return "Sparkline"; }
		}

		public override Image IdentifyIcon
		{
			get { return Resources.Sparklines; }
		}

		public override TechnologyType TechnologyType
		{
			get { return TechnologyType.Silverlight; }
		}

		public override void LoadLocators()
		{
			// Adds nine translators. Every type named in a ParentLocators list here (area, column,
			// linear, scatter and win/loss) is among them, so removing one would leave a child
			// naming a parent that is not registered.
			Translators.Add(new AreaSparklineTranslator());
			Translators.Add(new ColumnSparklineTranslator());
			Translators.Add(new LinearSparklineTranslator());
			Translators.Add(new ScatterSparklineTranslator());
			Translators.Add(new SparklineColumnTranslator());
			Translators.Add(new SparklineDiamondTranslator());
			Translators.Add(new SparklineIndicatorItemTranslator());
			Translators.Add(new WinLossSparklineTranslator());
            Translators.Add(new SparklineScatterItemTranslator());
		}
	}
}
