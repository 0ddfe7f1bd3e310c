/*
 * Turns commands captured while recording on a rich text box into replayable steps, and names the
 * verifications offered for it. Locators builds one XAML find expression on first use and reuses
 * it afterwards. TranslateCommand maps a SetText to a typing step, a left or right click to a
 * click step, and a drag-drop to a selection step. For clicks and drag-drops it converts each
 * captured offset from the element under the mouse to coordinates relative to the rich text box.
 * Any other command returns false with no descriptor, and GetVerifications lists the string and
 * statistics verification types.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using System;
using System.Drawing;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace Telerik.WebAii.Design.Translators.Xaml.Documents.Translators
{
    /// <summary>
    /// The RadRichTextBox translator.
    /// </summary>
    public class RichTextBoxTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Holds the locator array once it has been built, so later reads return the same instance.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Translator name
        /// </summary>
        public override string Name
        {
            get { return "RadRichTextBox"; }
        }

        /// <summary>
        /// Translator Type
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(IRadRichTextBox);
            }
        }

        /// <summary>
        /// Defines the find expressions used for locating this
        /// Type of control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Builds the array on the first read only; the single expression matches elements
                // whose XAML tag base is radrichtextbox.
                if (findExpressions == null)
                {
                    findExpressions =
                        new XamlFindExpression[] {
                    new XamlFindExpression(      
                        "XamlTagBase=radrichtextbox"
                        )
                };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Translate from the contained locator being used at the 
        /// containing locator element to match our behavior.
        /// </summary>
        /// <param name="translatorLocatorElement">
        /// The control element identified by the containing locators
        /// </param>
        /// <param name="command">
        /// Command captured by runtime label
        /// </param>
        /// <param name="recordedDescriptor">Actual recorded command Descriptor</param>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,
            XamlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path, and null goes with each false
            // result.
            recordedDescriptor = null;

            if (command.Type == XamlCapturedCommand.CommandKind.SetText)
            {
                // Typing is recorded with a fixed per-key time of 10, regardless of how the user
                // actually typed.
                recordedDescriptor = new RichTextBoxSetTextAction(translatorLocatorElement, command.TypedText, 10);
                return true;
            }

            if (command.Type == XamlCapturedCommand.CommandKind.Click)
            {
                // A click on a scroll bar inside the control produces no click step.
                if (command.Element is ArtOfTest.WebAii.Silverlight.UI.ScrollBar)
                {
                    return false;
                }

                MouseClickType clickType;

                // Only the left and right buttons map to a click type; any other button returns
                // false.
                switch (command.Button)
                {
                    case MouseButtons.Left: clickType = MouseClickType.LeftClick;
                        break;
                    case MouseButtons.Right: clickType = MouseClickType.RightClick;
                        break;
                    default: return false;
                }

                // The captured offset is relative to the clicked child element, so it is shifted
                // into the rich text box's coordinates.
                Point transformedPoint =
                    TransormPoint(command.XYOffset.Target, (ArtOfTest.WebAii.Silverlight.FrameworkElement)command.Element, translatorLocatorElement);

                recordedDescriptor = new RichTextBoxClickAction(translatorLocatorElement,
                                                                transformedPoint, clickType);

                return true;
            }

            if (command.Type == XamlCapturedCommand.CommandKind.DragDrop)
            {
                // The start point uses the first element and offset, and the end point uses
                // Element2 and XYOffset2, which may belong to a different child element.
                Point fromPoint =
                    TransormPoint(command.XYOffset.Target, (ArtOfTest.WebAii.Silverlight.FrameworkElement)command.Element, translatorLocatorElement);
                Point toPoint =
                    TransormPoint(command.XYOffset2.Target, (ArtOfTest.WebAii.Silverlight.FrameworkElement)command.Element2, translatorLocatorElement);

                recordedDescriptor = new RichTextBoxSelectAction(translatorLocatorElement,
                                                                 fromPoint, toPoint);

                return true;
            }

            // Any other command kind is not handled by this translator.
            return false;
        }

        /// <summary>
        /// Adds the difference between the two screen rectangles' corners. For example, point (5,3)
        /// in an element at (120,80) inside a box at (100,50) gives an offset of (20,30) and a
        /// result of (25,33).
        /// </summary>
        private static Point TransormPoint(Point point, ArtOfTest.WebAii.Silverlight.FrameworkElement fromElement, ArtOfTest.WebAii.Silverlight.FrameworkElement toElement)
        {
            Rectangle eRect = fromElement.GetScreenRectangle();
            // The rectangle is converted to RectangleF and its corners are later cast back to int;
            // because the source values are integers, the truncation leaves them unchanged.
            RectangleF tRect = (RectangleF)toElement.GetScreenRectangle();

            Point pointOffset = new Point(eRect.Left - (int)tRect.Left, eRect.Top - (int)tRect.Top);
            Point transformedPoint = new Point(point.X + pointOffset.X, point.Y + pointOffset.Y);

            return transformedPoint;
        }

        #region IVerificationProvider

        /// <summary>
        /// Return an array of verification classes
        /// </summary>
        /// <returns> VerificationActions </returns>
        public Type[] GetVerifications()
        {
            // Returns the verification types for this control: the string-content verification
            // first, then the statistics one.
            return new Type[] { typeof(RichTextBoxStringPropertyVerification),
                typeof(DocumentStatisticsInfoPropertyVerification) };
        }

        #endregion
    }
}
