/*
 * Recognizes the splitter itself as a table whose class contains RadSplitter. The pane, bar and
 * sliding zone translators name it as their parent locator. It records no actions, since
 * TranslateCommand always declines. It contributes five verification descriptors covering pane and
 * bar counts, orientation, dimensions and nesting.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Splitter
{

	public class SplitterTranslator : RadControlLocator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override  IFindExpression[] Locators
        {
            get
            {
                // Built on first read; the same array is returned every time after that.
                if(findExpressions == null)
                {
                    findExpressions = new[] { new HtmlFindExpression(new[] { "class=~RadSplitter", "tagname=table" }) };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadSplitter); }
        }

		public override bool TranslateCommand(Element translatorLocatorElement , HtmlCapturedCommand command , out ActionDescriptor recordedDescriptor)
		{
			// Always declines, leaving commands on the splitter to its child translators or to
			// none.
			recordedDescriptor = null;
            return false;
		}

        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                           typeof (PaneCountVerificationDescriptor),typeof(SplitBarCountVerificationDescriptor),typeof(SplitterOrientationVerificationDescriptor),typeof(SplitterDimensionsVerificationDescriptor),typeof(IsNestedVerificationDescriptor)
                       };
        }
    }
}
