/*
 * Groups the diagram translators under the name "RadDiagram" with the shared Controls image as its
 * icon. LoadLocators fills the inherited Translators collection with the diagram and its parts:
 * shapes, container shapes, connections, thumbnail, navigation pane, ruler and settings pane.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Diagram;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Diagram
{
	public class DiagramTranslatorGroup : RadControlTranslatorGroup
	{
		public override string ControlName { get { return "RadDiagram"; } }
		/// <summary>
		/// The icon comes from the project resources and is not specific to the diagram.
		/// </summary>
		public override Image IdentifyIcon { get { return Resources.Controls; } }
		
		/// <summary>
		/// Adds eight translators in a fixed order. Calling it twice would add each translator
		/// again, since nothing here checks for entries already present.
		/// </summary>
		public override void LoadLocators()
		{
			Translators.Add(new DiagramTranslator());
			Translators.Add(new RadDiagramShapeTranslator());
			Translators.Add(new RadDiagramContainerShapeTranslator());
			Translators.Add(new RadDiagramConnectionTranslator());
			Translators.Add(new RadDiagramThumbnailTranslator());
			Translators.Add(new RadDiagramNavigationPaneTranslator());
			Translators.Add(new RadDiagramRulerTranslator());
			Translators.Add(new SettingsPaneTranslator());
		}
	}
}
