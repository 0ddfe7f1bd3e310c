using System;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Point = System.Drawing.Point;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// A Translator for the RadColumn control, responsible for translating actions.
    /// </summary>
    public class TreeListViewColumnTranslator : Common.RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the locator of the control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Built once on first access and reused on later calls.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] {"XamlTagBase=radcolumn"}) };  
                }
                return findExpressions;                
            }
        }    

        /// <summary>
        /// Gets the type of the control that the translator is for.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadColumn);
            }
        }

        /// <summary>
        /// Gets the types of the parent control locators
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(TreeListViewTranslator) };
            }
        }

        /// <summary>
        /// Gets the string verifications that the translated control supports.
        /// </summary>
        /// <returns>Array of verifications that the translated control supports.</returns>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(ColumnStringPropertyVerification),
                typeof(ColumnIntegerPropertyVerification),
                typeof(ColumnDoublePropertyVerification),
                typeof(ColumnIsOrIsNotVerification),
            };
        }

        /// <summary>
        /// Overrides the command translator method
        /// </summary>
        /// <param name="translatorLocatorElement">The element that the command is applied on</param>
        /// <param name="command">The command that was captured</param>
        /// <param name="recordedDescriptor">The descriptor that was translated</param>
        /// <returns>A value indicating whether the command was translated by this transaltor or not</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Only a left-click release is examined, which is when a resize drag ends.
            if (command.Type == XamlCapturedCommand.CommandKind.DragDrop)
            {
                RadColumn column = translatorLocatorElement.CastAs<RadColumn>();
                FrameworkElement element = command.Element as FrameworkElement;

                // The drag must start on the column's resize thumb; clicks elsewhere on the column
                // are not recorded here.
                if (column.IsResizable && element.XamlTag.Equals("thumb") && element.Name.Equals("ResizeElement"))
                {
                    Point point = command.DestinationPoint;
                    // Only horizontal movement counts. Example: a drag from X=120 to X=90 gives
                    // offset -30, which shrinks the column.
                    int offset = point.X - command.OriginPoint.X;
                    recordedDescriptor = new TreeListViewColumnResizeAction(translatorLocatorElement, column.Text, offset);
                    return true;
                }
            }

            // Returning false lets other translators try the command.
            recordedDescriptor = null;
            return false;
        }
    }
}
