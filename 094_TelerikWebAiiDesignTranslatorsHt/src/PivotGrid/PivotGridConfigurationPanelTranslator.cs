namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
	using System;

	using ArtOfTest.Common.Design.Extensibility;
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Design;
	using ArtOfTest.WebAii.Design.Translation;
	using ArtOfTest.WebAii.ObjectModel;

	using Telerik.WebAii.Controls.Html;
	using Translators.Html.Common;

	/// <summary>
	/// Translator for telerik RadPivotGrid ConfigurationPanel control.
	/// </summary>
	public class PivotGridConfigurationPanelTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
	{
		/// <summary>
		/// Built once on first read of Locators and reused for every later lookup.
		/// </summary>
		private ArtOfTest.Common.IFindExpression[] findExpressions;

		/// <summary>
		/// Gets the locators that find this control on an Element root object or below.
		/// </summary>
		public override ArtOfTest.Common.IFindExpression[] Locators
		{
			get
			{
				if (this.findExpressions == null)
				{
					// Matches a div whose class contains rpgConfigurationPanel and whose id ends
					// with _ConfigurationPanel; all three conditions must hold.
					var locatorAttributes = new ArtOfTest.WebAii.Core.HtmlFindExpression(
						"class=~rpgConfigurationPanel", 
						"tagname=div", 
						"id=?_ConfigurationPanel");
					this.findExpressions = new[] { locatorAttributes };
				}

				return this.findExpressions;
			}
		}

		/// <summary>
		/// Gets the types of the parent locators.
		/// </summary>
		public override Type[] ParentLocators
		{
			get
			{
				return new[] { typeof(PivotGridTranslator) };
			}
		}

		/// <summary>
		/// Gets the control type.
		/// </summary>
		public override Type ControlType
		{
			get { return typeof(PivotGridConfigurationPanel); }
		}

		/// <summary>
		/// Translates the command.
		/// </summary>
		/// <param name="translatorLocatorElement">The translator locator element.</param>
		/// <param name="command">The command.</param>
		/// <param name="recordedDescriptor">The translated action descriptor.</param>
		/// <returns>
		/// <c>true</c> if this translator can translate the specified action; otherwise,
		/// <c>false</c>.
		/// </returns>
		public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			Element commandElement = command.Element;

			if (command.BrowserCommandType == BrowserCommandType.Click)
			{
				if (commandElement.ElementType == ElementType.Input &&
					(commandElement.InputElementType == InputElementType.Submit || commandElement.InputElementType == InputElementType.Button))
				{
					// Both the exact class and the id suffix must match, so a button that only
					// shares the class is not recorded.
					if (commandElement.CssClassAttributeValue.Equals("rpgChangeLayoutButton") && commandElement.IdAttributeValue.EndsWith("_ChangeLayoutButton"))
					{
						recordedDescriptor = new ConfigurationPanelCommand(translatorLocatorElement, PivotGridConfigurationPanelCommands.ShowChangeLayoutContextMenu);
						return true;
					}
					// The id suffix includes _ConfigurationPanel, so only the update button
					// belonging to this panel is recorded as Update.
					if (commandElement.CssClassAttributeValue.Equals("rpgUpdateButton") && commandElement.IdAttributeValue.EndsWith("_ConfigurationPanel_UpdateButton"))
					{
						recordedDescriptor = new ConfigurationPanelCommand(translatorLocatorElement, PivotGridConfigurationPanelCommands.UpdateButtonClick);
						return true;
					}
				}

				//For defer layout update check boxes
				if (commandElement.ElementType == ElementType.Input && commandElement.InputElementType == InputElementType.CheckBox &&
					commandElement.IdAttributeValue.EndsWith("_DeferLayoutUpdateCheckBox"))
				{
					recordedDescriptor = new ConfigurationPanelCommand(translatorLocatorElement, PivotGridConfigurationPanelCommands.DeferLayoutCheck);
					return true;
				}
				// A click on the label bound to the checkbox toggles it in the browser, so it
				// records the same step as clicking the checkbox itself.
				if (commandElement.TagName.Equals("label") && commandElement.ContainsAttribute("for") &&
					commandElement.GetAttribute("for").Value.EndsWith("_DeferLayoutUpdateCheckBox"))
				{
					recordedDescriptor = new ConfigurationPanelCommand(translatorLocatorElement, PivotGridConfigurationPanelCommands.DeferLayoutCheck);
					return true;
				}
			}

			// Any other click, and every non-click command, is left for another translator.
			return false;
		}

		/// <summary>
		/// Gets the verifications.
		/// </summary>
		public Type[] GetVerifications()
		{
			// Each type listed here is offered as a check when this panel is selected.
			return new[]
				   {
					typeof(ConfigPanelLayoutTypeVerificationDescriptor), 
					typeof(ConfigPanelFieldsDragDropEnabledVerificationDescriptor),
					typeof(ConfigPanelFieldsContextMenuEnabledVerificationDescriptor),
					typeof(ConfigPanelDeferLayoutUpdateVerificationDescriptor)
				   };
		}
	}
}
