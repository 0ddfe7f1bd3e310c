/*
 * Connects RadImageEditor to the recorder and to the verification tools. Locators finds editor
 * roots as div elements whose class matches RadImageEditor. TranslateCommand turns recorded clicks
 * on toolbar buttons into ImageEditorClickAction steps, and GetVerifications and
 * ControlActionTypes list the descriptor and action types offered for the control. Recording
 * climbs from the clicked element to its parent anchor and matches that anchor's CSS classes
 * against tool class names, each paired with rtbWrap.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Translation;

namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
	public class RadImageEditorTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
	{
		/// <summary>
		/// Built lazily by Locators and then cached, so later calls return the same array.
		/// </summary>
		private IFindExpression[] findExpressions;

        #region Overrided methods

        public override IFindExpression[] Locators
        {
            get
            {
                // On first access this builds one find expression, which needs a class condition
                // written with =~ RadImageEditor and a div tag; later calls reuse it.
                if (findExpressions == null)
                {
                    HtmlFindExpression imageEditorLocator = 
                        new HtmlFindExpression(new string[] { "class=~RadImageEditor", "TagName=div" });

                    findExpressions = new HtmlFindExpression[] { imageEditorLocator };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get 
            {
                // The RadImageEditor type here matches the type that the actions and descriptors
                // cast ControlElement to.
                return typeof(RadImageEditor);
            }
        }

        #endregion

        /// <summary>
        /// Splits CssClass on single spaces and compares each token exactly, stopping at the first
        /// match. For example, "rieZoomIn rtbWrap" has the token "rtbWrap" but not "rieZoom".
        /// Unlike string.Contains, a class name that is only part of another name does not match.
        /// </summary>
        public bool HasClassName(HtmlControl element, string matchClassName)
        {
            bool classExists = false;
            string[] classNames = element.CssClass.Split(' ');

            foreach(string cN in classNames)
            {
                if (cN == matchClassName)
                {
                    classExists = true;
                    break;
                }
            }

            return classExists;
        }

        #region IActionTranslator Members

        /// <summary>
        /// Returns true with a new ImageEditorClickAction for the first tool rule that matches, or
        /// false otherwise. The rules run in a fixed order and the first match wins. The order
        /// therefore matters wherever one tool's class name is contained in another's.
        /// </summary>
        public override bool TranslateCommand(
            Element translatorLocatorElement, 
            HtmlCapturedCommand command, 
            out ActionDescriptor recordedDescriptor)
        {
            // Set first so that every false return leaves the out parameter null.
            recordedDescriptor = null;

            Element command_Element = (Element)command.Element;
            string title = command_Element.CssClassAttributeValue;
            // The tool classes are read from the nearest enclosing anchor, not from the clicked
            // element itself.
            HtmlAnchor command_parentAnchor = command_Element.As<HtmlControl>().Parent<HtmlAnchor>();
            // Null when there is no parent anchor; the guard below then skips every rule, so this
            // value is never read.
            string command_elementCssClass =
                command_parentAnchor != null ? command_parentAnchor.CssClass : null;

            // Only click commands are translated, and only when the parent anchor's tag name is
            // "a". Anything else falls through to false.
            if(command_parentAnchor != null && command.BrowserCommandType == BrowserCommandType.Click && 
                command_parentAnchor.BaseElement.TagName == "a")
            {                
                // create the Print action descriptor
                if (command_elementCssClass.Contains("riePrint") && command_elementCssClass.Contains("rtbWrap"))
                {
                    // Each substring rule needs both the tool class and rtbWrap in the anchor's
                    // class string. For example, "riePrint rtbWrap" matches Print here.
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Print);
                    return true;
                }

                // create the Save action descriptor
                if (command_elementCssClass.Contains("rieSave") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Save);
                    return true;
                }

                // create the Undo action descriptor
                if (command_elementCssClass.Contains("rieUndo") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Undo);
                    return true;
                }

                // create the Redo action descriptor
                if (command_elementCssClass.Contains("rieRedo") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Redo);
                    // "rieRedo" and "rieReset" differ after "rieRe", so neither substring test
                    // catches the other's anchor.
                    return true;
                }

                // create the Reset action descriptor
                if (command_elementCssClass.Contains("rieReset") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Reset);
                    return true;
                }

                // create the Crop action descriptor
                if (command_elementCssClass.Contains("rieCrop") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Crop);
                    return true;
                }

                // create the Resize action descriptor
                if (command_elementCssClass.Contains("rieResize") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Resize);
                    return true;
                }

                // create the Zoom action descriptor
                if (HasClassName(command_Element.As<HtmlControl>().Parent<HtmlAnchor>(), "rieZoom") &&
                    HasClassName(command_Element.As<HtmlControl>().Parent<HtmlAnchor>(), "rtbWrap"))
                {
                    // Uses an exact token match, because Contains("rieZoom") would also be true
                    // for rieZoomIn and rieZoomOut and would leave those rules unreachable.
                    // Classes "rieZoomIn rtbWrap" skip this rule and reach ZoomIn below.
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Zoom);
                    return true;
                }

                // create the ZoomIn action descriptor
                if (command_elementCssClass.Contains("rieZoomIn") && command_elementCssClass.Contains("rtbWrap"))
                {
                    // Reached for a rieZoomIn anchor only because the exact rieZoom test above
                    // failed for it.
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.ZoomIn);
                    return true;
                }

                // create the ZoomOut action descriptor
                if (command_elementCssClass.Contains("rieZoomOut") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.ZoomOut);
                    return true;
                }

                // create the Opacity action descriptor
                if (command_elementCssClass.Contains("rieOpacity") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Opacity);
                    return true;
                }

                // create the Rotate action descriptor
                if (HasClassName(command_Element.As<HtmlControl>().Parent<HtmlAnchor>(), "rieRotate") &&
                    HasClassName(command_Element.As<HtmlControl>().Parent<HtmlAnchor>(), "rtbWrap"))
                {
                    // Exact token match, because Contains("rieRotate") would also be true for
                    // rieRotateRight and rieRotateLeft. With "rieRotateLeft rtbWrap" this rule
                    // fails and RotateLeft below matches.
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Rotate);
                    return true;
                }

                // create the RotateRight action descriptor
                if (command_elementCssClass.Contains("rieRotateRight") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.RotateRight);
                    return true;
                }

                // create the RotateLeft action descriptor
                if (command_elementCssClass.Contains("rieRotateLeft") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.RotateLeft);
                    return true;
                }

                // create the Flip action descriptor
                if (HasClassName(command_Element.As<HtmlControl>().Parent<HtmlAnchor>(), "rieFlip") &&
                    HasClassName(command_Element.As<HtmlControl>().Parent<HtmlAnchor>(), "rtbWrap"))
                {
                    // Exact token match, because Contains("rieFlip") would also be true for
                    // rieFlipVertical and rieFlipHorizontal, which sit after this rule.
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.Flip);
                    return true;
                }

                // create the FlipVertical action descriptor
                if (command_elementCssClass.Contains("rieFlipVertical") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.FlipVertical);
                    return true;
                }

                // create the FlipHorizontal action descriptor
                if (command_elementCssClass.Contains("rieFlipHorizontal") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.FlipHorizontal);
                    return true;
                }

                // create the AddText action descriptor
                if (command_elementCssClass.Contains("rieAddText") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.AddText);
                    return true;
                }

                // create the InsertImage action descriptor
                if (command_elementCssClass.Contains("rieInsertImage") && command_elementCssClass.Contains("rtbWrap"))
                {
                    recordedDescriptor = new ImageEditorClickAction(
                        translatorLocatorElement, ImageEditorTool.InsertImage);
                    return true;
                }
            }

            // Reached when no rule matched, when the command was not a click, or when there was no
            // parent anchor; recordedDescriptor is still null.
            return false;
		}

		public Type[] GetVerifications()
		{
			// Lists the verification descriptor types offered for the control, as types rather
			// than instances. The list covers identity, size, position, rotation, zoom, URL,
			// opacity, visibility, undo, redo, flip mode and mode checks.
			return new Type[] 
			{
                typeof(ImageEditorIdVerificationDescriptor),
                typeof(ImageEditorHeightDescriptor),
                typeof(ImageEditorWidthDescriptor),
                typeof(ImageEditorImageHeightDescriptor),
                typeof(ImageEditorImageWidthDescriptor),
                typeof(ImageEditorLeftDescriptor),
                typeof(ImageEditorTopDescriptor),
                typeof(ImageEditorRotationAngleDescriptor),
                typeof(ImageEditorZoomLevelDescriptor),
                typeof(ImageEditorUrlVerificationDescriptor),
                typeof(ImageEditorServerUrlVerificationDescriptor),
                typeof(ImageEditorOpacityDescriptor),
                typeof(ImageEditorVisibleVerificationDescriptor),
                typeof(ImageEditorIsUndoAvailableVerificationDescriptor),
                typeof(ImageEditorIsRedoAvailableVerificationDescriptor),
                typeof(ImageEditorFlipModeIsOrIsNotVerificationDescriptor),
                typeof(ImageEditorModeIsOrIsNotVerificationDescriptor)
			};
		}

        public override Type[] ControlActionTypes
        {
            get 
            {
                // ImageEditorClickAction is the only action type listed, and it is the only type
                // that TranslateCommand produces.
                return new Type[] { typeof(ImageEditorClickAction) };
            }
        }

        #endregion
	}
}
