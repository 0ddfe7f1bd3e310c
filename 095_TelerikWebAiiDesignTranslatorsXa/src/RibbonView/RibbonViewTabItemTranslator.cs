using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	/// <summary>
	/// Records a left click as a tab selection only when the click lands on the tab this translator
	/// located.
	/// </summary>
	public class RibbonViewTabItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		#region Members

		private IFindExpression[] findExpressions;

		#endregion Members

		#region Properties

		public override IFindExpression[] Locators
		{
			get
			{
				if (this.findExpressions == null)
				{
					XamlFindExpression xfe = new XamlFindExpression(new string[] { "XamlTagBase=radribbontab" });
					this.findExpressions = new XamlFindExpression[] { xfe };
				}

				return this.findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(IRadRibbonTab);
			}
		}

		public override string Name
		{
			get
			{
				return "RadRibbonTab";
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				return new Type[] { typeof(RibbonViewTranslator) };
			}
		}

		#endregion Properties

		#region Methods

		public Type[] GetVerifications()
		{
			return new Type[] { typeof(RibbonViewTabItemIntegerPropertyVerification) };
		}

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			// Right clicks, other buttons and non-click commands skip to the end and record
			// nothing.
			if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
			{
				//find the parent element for the click
				FrameworkElement element = (FrameworkElement)command.Element;
				// Climbs from the clicked element to its enclosing RadRibbonTab; if there is none
				// the click is not on a tab and nothing is recorded.
				FrameworkElement parentTabElement = element.Parent("RadRibbonTab");

				if (parentTabElement == null)
				{
					//if it is null then there is no need to continue with the rest of the method
					recordedDescriptor = null;
					return false;
				}

				//cast the element of the translator as an IRadRibbonTab
				IRadRibbonTab ribbonTab = translatorLocatorElement.CastAs<IRadRibbonTab>();

				//if the parent element of the click and the element of translator are equal
				//then we need to record the action
				//else this is a click on some other element of the tab 
				if (parentTabElement.Equals(ribbonTab))
				{
					// The header text is captured now, so the recorded step names the tab as it
					// read at recording time.
					recordedDescriptor = new RibbonViewTabSelectAction(translatorLocatorElement, ribbonTab.TabText);
					return true;
				}
			}

			recordedDescriptor = null;
			return false;
		}

		#endregion Methods
	}
}
