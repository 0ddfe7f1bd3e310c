/*
 * Finds ribbon group elements in the XAML tree under a ribbon view and offers the group's Variant
 * check. The locator matches the "radribbongroup" tag with a hierarchy constraint on a
 * "ribbongroupspanel" parent. It is built once and then reused. ParentLocators nests this
 * translator under RibbonViewTranslator. TranslateCommand records no actions, so a group is only
 * located and verified.
 */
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
	public class RibbonViewGroupTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		#region Members

		/// <summary>
		/// Null until Locators is first read, and it holds the cached result after that.
		/// </summary>
		private IFindExpression[] findExpressions;

		#endregion Members

		#region Properties

		public override IFindExpression[] Locators
		{
			get
			{
				// Built on the first get only; later reads return the same array.
				if (this.findExpressions == null)
				{
					XamlFindExpression xfe = new XamlFindExpression(new string[] { "XamlTagBase=radribbongroup" });

					// Skip the parent ribbongroupspanel element
					XamlFindExpression parentConstraint = new XamlFindExpression(new string[] { "XamlTagBase=ribbongroupspanel" });
					// The "-1" argument is passed exactly as the locator expects it.
					HierarchyConstraint hc = new HierarchyConstraint(parentConstraint, "-1");
					xfe.AddHierarchyConstraint(hc);
					this.findExpressions = new XamlFindExpression[] { xfe };
				}

				return this.findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(IRadRibbonViewGroup);
			}
		}

		public override string Name
		{
			get
			{
				return "RadRibbonGroup";
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				// Groups are located inside the element that RibbonViewTranslator finds.
				return new Type[] { typeof(RibbonViewTranslator) };
			}
		}

		#endregion Properties

		#region Methods

		public Type[] GetVerifications()
		{
			// The only verification offered for a group.
			return new Type[] { typeof(RibbonViewGroupPropertyVerification) };
		}

		/// <summary>
		/// Records nothing for any command: the descriptor is null and the result is false.
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;

			return false;
		}

		#endregion Methods
	}
}
