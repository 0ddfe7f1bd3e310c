/*
 * Registers the ribbon translators under one control group and supplies its name and icon.
 * LoadLocators adds the view, tab, group and six button or gallery translators, whose
 * ParentLocators make up the view, group and button nesting. TypeMappings adds pairs to the base
 * dictionary that map each ribbon "View" type name to its shorter name. Each pair is added for
 * both the Telerik.WebAii.Controls.Xaml namespace and the .Wpf namespace.
 */
using System.Collections.Generic;
using System.Drawing;

using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	/// <summary>
	/// Groups the ribbon translators; each one is created and added in LoadLocators.
	/// </summary>
	public class RibbonViewTranslatorGroup : RadControlTranslatorGroup
	{
		#region Overriden

		public override string ControlName
		{
			get
			{
				return "RadRibbonView";
			}
		}

		public override Image IdentifyIcon
		{
			get
			{
				// Uses the RibbonBar image from the project resources.
				return Resources.RibbonBar;
			}
		}

		/// <summary>
		/// Adds nine translators, creating a new instance of each on every call. The view
		/// translator is the root. The tab and group translators name it as their parent, and the
		/// button translators shown here name the group translator.
		/// </summary>
		public override void LoadLocators()
		{
			this.Translators.Add(new RibbonViewTranslator());
			this.Translators.Add(new RibbonViewTabItemTranslator());
			this.Translators.Add(new RibbonViewGroupTranslator());
			this.Translators.Add(new RibbonViewButtonTranslator());
			this.Translators.Add(new RibbonViewToggleButtonTranslator());
			this.Translators.Add(new RibbonViewRadioButtonTranslator());
			this.Translators.Add(new RibbonViewDropDownButtonTranslator());
			this.Translators.Add(new RibbonViewSplitButtonTranslator());
			this.Translators.Add(new RibbonViewGalleryTranslator());
		}

		/// <summary>
		/// Returns the base dictionary after adding twelve pairs, one per control type (group,
		/// button, drop-down, radio, split and toggle) in each of the two namespaces. For example,
		/// "Telerik.WebAii.Controls.Xaml.RadRibbonViewButton" maps to
		/// "Telerik.WebAii.Controls.Xaml.RadRibbonButton". Each key is checked before it is added,
		/// because Dictionary.Add throws on a duplicate key. Without the checks, a second read of
		/// this property would fail.
		/// </summary>
		public override Dictionary<string, string> TypeMappings
		{
			get
			{
				// Silverlight-namespace group mapping; the Wpf form follows.
				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.RadRibbonViewGroup"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.RadRibbonViewGroup", "Telerik.WebAii.Controls.Xaml.RadRibbonGroup");
				}
				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewGroup"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewGroup", "Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonGroup");
				}

				// Button mappings, first without and then with the Wpf namespace segment.
				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.RadRibbonViewButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.RadRibbonViewButton", "Telerik.WebAii.Controls.Xaml.RadRibbonButton");
				}

				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewButton", "Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonButton");
				}

				// Drop-down button mappings for both namespaces.
				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.RadRibbonViewDropDownButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.RadRibbonViewDropDownButton", "Telerik.WebAii.Controls.Xaml.RadRibbonDropDownButton");
				}

				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewDropDownButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewDropDownButton", "Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonDropDownButton");
				}

				// Radio button mappings for both namespaces.
				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.RadRibbonViewRadioButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.RadRibbonViewRadioButton", "Telerik.WebAii.Controls.Xaml.RadRibbonRadioButton");
				}

				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewRadioButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewRadioButton", "Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonRadioButton");
				}

				// Split button mappings for both namespaces.
				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.RadRibbonViewSplitButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.RadRibbonViewSplitButton", "Telerik.WebAii.Controls.Xaml.RadRibbonSplitButton");
				}

				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewSplitButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewSplitButton", "Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonSplitButton");
				}

				// Toggle button mappings for both namespaces.
				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.RadRibbonViewToggleButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.RadRibbonViewToggleButton", "Telerik.WebAii.Controls.Xaml.RadRibbonToggleButton");
				}

				if (!base.TypeMappings.ContainsKey("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewToggleButton"))
				{
					base.TypeMappings.Add("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewToggleButton", "Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonToggleButton");
				}

				// The same dictionary the base holds, so these additions stay for later reads.
				return base.TypeMappings;
			}
		}
		#endregion

	}
}
