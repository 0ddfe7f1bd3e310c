/*
 * Records clicks inside a color picker's palette as SelectColorAction steps. The locator matches a
 * div whose class contains palette, with ColorPickerTranslator listed as its parent locator.
 * TranslateCommand reads the color from a clicked colorbox or selectedcolor div, or from a table
 * inside one. A No Color click records an empty color. GetVerifications offers the palette
 * selected-color check.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
	public class PaletteTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
	{
		private FindParam[] findParams;

		public override FindParam[] Locators
		{
			get
			{
				// Builds the locator array once on first use and returns the same array
				// afterwards.
				if (this.findParams == null)
				{
					findParams = new FindParam[] 
					{ 
						new FindParam(new string[] { 
						string.Format("class=~{0}", "palette")}) {TagName = "div"}};
				}
				return this.findParams;
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				return new Type[] { typeof(ColorPickerTranslator) };
			}
		}

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;

            Element recordedElement = command.Element;
			ElementType type = recordedElement.ElementType;
			string recordedClass = recordedElement.GetAttributeValueOrEmpty("class");
			string recordedParentClass = recordedElement.Parent.GetAttributeValueOrEmpty("class");


            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
				string color = string.Empty;

				if (type == ElementType.Div && (recordedClass.Equals("colorbox") || recordedClass.Equals("selectedcolor")))
				{
					color = recordedElement.InnerText;
				}
				else if (type == ElementType.Table && (recordedParentClass.Equals("colorbox") || recordedParentClass.Equals("selectedcolor")))
				{
					color = recordedElement.TextContent;
				}
				else if ( !(type == ElementType.Div && recordedElement.GetAttributeValueOrEmpty("title").Equals("No Color")) &&
						!(type == ElementType.Table && recordedElement.Parent.GetAttributeValueOrEmpty("title").Equals("No Color")) )
				{
					return false;
				}

				recordedDescriptor = new SelectColorAction(translatorLocatorElement, color);
				return true;
			}
			return false;
		}

		public Type[] GetVerifications()
		{
			return new Type[] { typeof(PaletteSelectedColorVerificationDescriptor) };
		}
	}
}
