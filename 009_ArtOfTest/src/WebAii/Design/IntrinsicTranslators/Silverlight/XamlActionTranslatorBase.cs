using System;
using System.Drawing;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using SilverlightDesigner = ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Base class for action translators of XAML elements.
    /// </summary>
    public abstract class XamlActionTranslatorBase : BaseLocator, ArtOfTest.Common.Design.Extensibility.IActionTranslator, IActionProvider
    {
        /// <summary>
        /// Abstract method that will be called during translation of a captured command
        /// </summary>
        /// <param name="translatorLocatorElement">The Silverlight object found at the location 
        /// where the captured command was captured.</param>
        /// <param name="recordedDescriptor">ActionDescriptor that can be used for playback</param>
        /// <returns>True/False to specify if the translation was successful.</returns>
        public abstract bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, 
            XamlCapturedCommand command, out ActionDescriptor recordedDescriptor);

        /// <summary>
        /// Gets the type of technology that this action translator can translate for.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }

        /// <summary>
        /// Returns an array of extra Silverlight Action Types that this Action Translator supports. 
        /// The click action is always supported.
        /// </summary>
        protected virtual Type[] AddedControlActionTypes
        {
            // Null means only the click action is supported.
            get { return null; }
        }

        /// <summary>
        /// Gets a list of types that the recorder will probe this adapter for to see if it matches
        /// </summary>
        public new Type[] ControlActionTypes
        {
            get 
            {
                Type[] types = new Type[] 
                {
                    typeof(SilverlightDesigner.SilverlightClickActionDescriptor)
                };

                Type[] addedTypes = AddedControlActionTypes;
                if(addedTypes != null)
                    return types.Union(addedTypes).ToArray();
                return types;

            }
        }

        /// <summary>
        /// Translates a captured command by passing the target element and the command
        /// on as their XAML types to the abstract overload.
        /// </summary>
        /// <param name="translatorLocatorElement">The Silverlight object found at the location 
        /// where the captured command was captured.</param>
        /// <param name="recordedDescriptor">ActionDescriptor that can be used for playback</param>
        /// <returns>True/False to specify if the translation was successful.</returns>
        public bool TranslateCommand(ITargetElement translatorLocatorElement, 
            CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Throws InvalidCastException when the target is not a XAML element or the command is
            // not a XAML captured command.
            return TranslateCommand((FrameworkElement)translatorLocatorElement, (XamlCapturedCommand)command, out recordedDescriptor);
        }

        /// <summary>
        /// Translate the recorded AbsolutePoint always based on the sourceRect height and width offsets
        /// to the destRect offsets.  Translates AbsolutePoint in the ActionPoint based on the static (Relative or Absolute) value prior to translation
        /// </summary>
        protected static ActionPoint TranslateActionPoint(ActionPoint point, Rectangle sourceRect, Rectangle destRect)
        {
            ActionPoint destPoint = new ActionPoint(point.X, point.Y, point.OffsetReference, point.ClickUnitType);
            
            // These are changes in position, not in size, despite the names.
            int widthChange     = destRect.X - sourceRect.X;
            int heightChange    = destRect.Y - sourceRect.Y;

            //if the point is absolute
            if (point.ClickUnitType == ArtOfTest.Common.ActionPointUnitType.Pixel)
            {
                destPoint.X -= widthChange;
                destPoint.Y -= heightChange;
            }
            else //the point is relative
            {
                //get the original pixel coords point x and y
                int originalX = (int)(sourceRect.Width * (point.X / 100.0));
                int originalY = (int)(sourceRect.Height * (point.Y / 100.0));

                //apply the offset change
                destPoint.X = originalX - widthChange;
                destPoint.Y = originalY - heightChange;

                //set the relative point relative to the destination width of the control
                destPoint.X = (int)(((double)destPoint.X / (double)destRect.Width) * 100);
                destPoint.Y = (int)(((double)destPoint.Y / (double)destRect.Height) * 100);
            }

            return destPoint;
        }

        /// <summary>
        /// Returns true if there is even one ancestor in the tree that is a VirtualizingPanel.  Toggle for high performance identification
        /// process.
        /// </summary>
        public virtual bool IsVirtualizingPanel
        {
            // The base always returns false, so derived classes must override this to use the high
            // performance identification.
            get
            {
                return false;
            }
        }
    }
}
