/*
 * Translator for the diagram control itself. It finds elements whose XAML tag base is raddiagram,
 * reports IRadDiagram as its control type and offers the integer, double and string diagram
 * verifications. It turns no captured command into a recorded action.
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
	public class DiagramTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		/// <summary>
		/// Filled on the first read of Locators and reused after that.
		/// </summary>
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators
		{
			// The null-coalescing assignment creates the one-element array only once per
			// translator instance.
			get { return findExpressions ?? (findExpressions = new [] { new XamlFindExpression(
                "XamlTagBase=raddiagram" )}); }
		}
        
		public override Type ControlType
		{
			get { return typeof(IRadDiagram); }
		}
        
		public override string Name
		{
			get { return "RadDiagram"; }
		}

		public Type[] GetVerifications()
		{
			// A new array is built on each call, listing the three verification types for this
			// control.
			return new [] { typeof(DiagramIntegerPropertyVerification), 
			typeof(DiagramDoublePropertyVerification),
			typeof(DiagramStringPropertyVerification) }; 
		}
		
		/// <summary>
		/// Always sets the descriptor to null and returns false, so no command on this element is
		/// recorded as an action by this translator.
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			return false;
		}
	}
}
