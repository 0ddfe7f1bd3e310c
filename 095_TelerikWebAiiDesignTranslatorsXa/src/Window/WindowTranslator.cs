/*
 * Plugs RadWindow support into recording. A translator group supplies the name, the icon and one
 * WindowTranslator. The translator finds windows by the XAML tag base "radwindow" and lists the
 * RadWindow verification types. It turns captured commands into action descriptors. A left click
 * inside a title-bar RadButton becomes a WindowButtonClickAction chosen by the button's name. A
 * drag on a "thumb" element becomes a WindowDragDropAction, with the kind chosen by the thumb's
 * name and the offsets taken from the drag's start and end points. Any other command yields false
 * and a null descriptor.
 */
using System;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    /// <summary>
    /// Handles Translation for a RadWindow.
    /// </summary>
    public class WindowTranslatorGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// Gets the control name.
        /// </summary>
        /// <value>The name of the control.</value>
        public override string ControlName
        {
            get
            {
                return "RadWindow";
            }
        }

        /// <summary>
        /// Gets the control icon.
        /// </summary>
        /// <value>The identify icon.</value>
        public override Image IdentifyIcon
        {
            get
            {
                return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.Window;
            }
        }

        /// <summary>
        /// Loads the locators.
        /// </summary>
        public override void LoadLocators()
        {
            // The group registers exactly one translator.
            this.Translators.Add(new WindowTranslator());
        }
    }

    public class WindowTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused after that.
        /// </summary>
        IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // One expression that matches elements whose XAML tag base is "radwindow".
                    XamlFindExpression eitherExpression = new XamlFindExpression("XamlTagBase=radwindow");
                    this.findExpressions = new XamlFindExpression[] { eitherExpression };
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadWindow); }
        }

        public override string Name
        {
            get { return "RadWindow"; }
        }

        /// <summary>
        /// The verification types offered for a RadWindow; the four built from the quick tasks in
        /// this namespace have their own entries.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(WindowStringPropertyVerification),
                typeof(WindowIsOrIsNotVerification),
                typeof(WindowDoublePropertyVerification),
                typeof(WindowCanMoveVerification),
                typeof(WindowCanCloseVerification),
                typeof(WindowRestoreMinimizedLocationVerification)
            };
        }

        /// <summary>
        /// Returns true only when it recognises the command, and then sets recordedDescriptor
        /// against translatorLocatorElement, the located window.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            FrameworkElement element = command.Element as FrameworkElement;
            switch (command.Type)
            {
                case ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.Click:
                    // Only left clicks are translated; any other button breaks out to the final
                    // return false.
                    if (command.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        WindowButtonClickActionType actionType = WindowButtonClickActionType.Close;
                        // The clicked element is often a part inside the button, so the nearest
                        // enclosing RadButton is looked up. With none, nothing is recorded.
                        IButton radButton = element.Parent<IRadButton>();
                        if (radButton == null)
                            return false;

                        // The button's template part name selects the action, e.g.
                        // "PART_MinimizeButton" gives Minimize. An unknown name returns false, so
                        // the Close default above is never recorded by itself.
                        switch (radButton.Name)
                        {
                            case "PART_CloseButton":
                                actionType = WindowButtonClickActionType.Close;
                                break;
                            case "PART_MaximizeButton":
                                actionType = WindowButtonClickActionType.Maximize;
                                break;
                            case "PART_MinimizeButton":
                                actionType = WindowButtonClickActionType.Minimize;
                                break;
                            case "PART_RestoreButton":
                                actionType = WindowButtonClickActionType.Restore;
                                break;
                            default:
                                return false;
                        }

                        recordedDescriptor = new WindowButtonClickAction(translatorLocatorElement, actionType);
                        return true;
                    }
                    break;
                case ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.DragDrop:
                    WindowDragDropActionType dragActionType = WindowDragDropActionType.Move;
                    // Drags are recorded only when they start on a thumb element.
                    if (element.XamlTag != "thumb")
                    {
                        return false;
                    }
                    else
                    {
                        // "titleThumb" moves the window. Compass names pick the edge or corner to
                        // resize: N up, S down, W left, E right, and pairs such as "NE" for
                        // up-right.
                        switch (element.Name)
                        {
                            case "titleThumb":
                                dragActionType = WindowDragDropActionType.Move;
                                break;
                            case "W":
                                dragActionType = WindowDragDropActionType.ResizeLeft;
                                break;
                            case "E":
                                dragActionType = WindowDragDropActionType.ResizeRight;
                                break;
                            case "N":
                                dragActionType = WindowDragDropActionType.ResizeUp;
                                break;
                            case "S":
                                dragActionType = WindowDragDropActionType.ResizeDown;
                                break;
                            case "NW":
                                dragActionType = WindowDragDropActionType.ResizeUpLeft;
                                break;
                            case "NE":
                                dragActionType = WindowDragDropActionType.ResizeUpRight;
                                break;
                            case "SW":
                                dragActionType = WindowDragDropActionType.ResizeDownLeft;
                                break;
                            case "SE":
                                dragActionType = WindowDragDropActionType.ResizeDownRight;
                                break;
                            default:
                                return false;
                        }
                    }

                    Point origin = command.OriginPoint;
                    Point destination = command.DestinationPoint;
                    // Offsets are destination minus origin. Example: from (100,50) to (130,40)
                    // gives offsetX 30 and offsetY -10. On an "E" thumb, replay then calls
                    // ResizeRight(30), and offsetY is stored but not used.
                    int offsetX = destination.X - origin.X;
                    int offsetY = destination.Y - origin.Y;

                    recordedDescriptor = new WindowDragDropAction(translatorLocatorElement, dragActionType, offsetX, offsetY);
                    return true;

                default:
                    break;
            }

            // Reached for non-left clicks and for every command kind other than Click and
            // DragDrop.
            recordedDescriptor = null;
            return false;
        }
    }
}
