/*
 * Translator for the diagram thumbnail. It finds elements whose XAML tag base is
 * raddiagramthumbnail and reports IRadDiagramThumbnail as the control type. It names
 * RadDiagramNavigationPaneTranslator as its parent locator and offers
 * ThumbnailDoublePropertyVerification. Captured commands are never turned into actions.
 */
using System;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Xaml.Diagram;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.Diagram
{
	public class RadDiagramThumbnailTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		/// <summary>
		/// Created on first use by Locators and kept for the life of the instance.
		/// </summary>
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators
		{
			get { return findExpressions ?? (findExpressions = new [] { new XamlFindExpression(
				"XamlTagBase=raddiagramthumbnail")}); }
		}
        
		public override Type ControlType
		{
			get { return typeof(IRadDiagramThumbnail); }
		}
        
		public override string Name
		{
			get { return "RadDiagramThumbnail"; }
		}
		
		/// <summary>
		/// A new array is returned on every read. It names the navigation pane translator as the
		/// thumbnail's parent locator.
		/// </summary>
		public override Type[] ParentLocators
		{
			get
			{
				return new Type[] {typeof(RadDiagramNavigationPaneTranslator)};
			}
		}

		public Type[] GetVerifications()
		{
			// The only verification this translator provides.
			return  new[] { typeof(ThumbnailDoublePropertyVerification) }; 
		}
		
		/// <summary>
		/// Always reports no translation and leaves the descriptor null.
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			return false;
		}
	}
}
