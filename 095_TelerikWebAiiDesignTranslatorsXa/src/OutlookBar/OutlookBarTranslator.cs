/*
 * Records drags of the horizontal splitter inside an outlook bar as splitter-drag actions that
 * carry the vertical distance moved. It also offers string and integer verifications for the bar.
 * The bar is located by its XAML tag, and it is the parent locator named by the item and minimized
 * area translators.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    public class OutlookBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression xfe = new XamlFindExpression(new string[1] { "XamlTagBase=radoutlookbar" });
                    findExpressions = new XamlFindExpression[1] { xfe };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadOutlookBar); }
        }

        public override string Name
        {
            get { return "RadOutlookBar"; }
        }
        
        public Type[] GetVerifications()
        {
            return new Type[] {
                    typeof(OutlookBarStringPropertyVerification),
                    typeof(OutlookBarIntegerPropertyVerification)
                };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Only drag-and-drop commands are inspected; clicks and all other kinds fall through
            // to return false.
            if (command.Type == XamlCapturedCommand.CommandKind.DragDrop)
            {
                FrameworkElement ce = command.Element as FrameworkElement;
                // The splitter is looked up by name inside the bar on each command. The drag is
                // recorded only when XamlTranslatorHelper relates the dragged element to the
                // splitter by XAML tag.
                FrameworkElement hs = translatorLocatorElement.Find.ByName("HorizontalSplitter");
                if (XamlTranslatorHelper.IsParentByXamlTag(ce, hs))
                {
                    // Only vertical movement counts: an origin Y of 300 and a destination Y of 250
                    // give -50, and any horizontal shift is dropped.
                    int dragOffset = command.DestinationPoint.Y - command.OriginPoint.Y;

                    recordedDescriptor = new DragHorizontalSplitterAction(translatorLocatorElement, dragOffset);
                    return true;
                }
            }
            recordedDescriptor = null;
            return false;
        }
    }
}
