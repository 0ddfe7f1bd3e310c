/*
 * Maps HTML audio elements for recording. It matches any element whose tag name is audio, reports
 * HtmlAudio as the control type, and turns a captured click into a desktop left-click descriptor
 * on that same element. Before building the descriptor, TranslateCommand rewrites the captured XY
 * offset in place. The offset then counts from the bottom-left corner if the click was left of the
 * element's horizontal midpoint, or from the bottom-right corner otherwise. GetVerifications and
 * AddedControlActionTypes only return fixed type arrays and take no part in that path.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    class HtmlAudioTranslator : HtmlActionTranslatorBase, IVerificationProvider, IActionProvider
    {
        public override IFindExpression[] Locators
        {
            get
            {
                return new IFindExpression[] { 
                     new HtmlFindExpression("TagName=audio")
                };
            }
        }


        public override string Name
        {
            get
            {
                return "HtmlAudio";
            }
        }

        public override Type ControlType
        {
            get { return typeof(HtmlAudio); }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }


        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // Only clicks are translated; any other command type leaves the descriptor null and
            // returns false. A click exactly on the midpoint is not less than half the width, so
            // it falls to the right-hand branch.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // created created an desktop action descriptor.

                // we need to modify the xyoffset as the element "reference" is the upper right corner, and the recorded 
                // offset is based off of the player itself.  This fixes this issue.
                if (command.XYOffset.X < command.ElementRect.Width * 0.5)
                {
                    // offset is from the lower left corner of the element
                    command.XYOffset.Y = command.XYOffset.Y - command.ElementRect.Height;
                    command.XYOffset.OffsetReference = OffsetReference.BottomLeftCorner;
                }
                else
                {
                    // offset from the lower right corner
                    command.XYOffset.Y = command.XYOffset.Y - command.ElementRect.Height;
                    command.XYOffset.X = command.XYOffset.X - command.ElementRect.Width;
                    command.XYOffset.OffsetReference = OffsetReference.BottomRightCorner;
                }

                // Example for a 300 by 40 element: a click at (50, 30) is left of 150 and becomes
                // (50, -10) from the bottom-left corner, while a click at (250, 30) becomes (-50,
                // -10) from the bottom-right corner. The command's own offset object is altered
                // and then handed to the descriptor, so translating the same command twice would
                // subtract the width and height again.
                recordedDescriptor = new Descriptors.DesktopActionDescriptor(translatorLocatorElement, true, DesktopCommandType.LeftClick, command.XYOffset);
            }

            return recordedDescriptor != null;
        }

        // verification providers
        public Type[] GetVerifications()
        {
            return new Type[]{ typeof(Descriptors.AudioPausedVerificationDescriptor),
                    typeof(Descriptors.AudioInErrorVerificationDescriptor)};
        }

        #region IControlActionProvider Members

        protected override Type[] AddedControlActionTypes
        {
            get { return new Type[] { typeof(Descriptors.AudioControlActionDescriptor) }; }
        }

        #endregion
    }
}
