/*
 * Builds a verification step that compares numeric values of a RadContextMenu, accessed through
 * IRadContextMenu, with an expected value. Phrases such as "horizontal offset" map to keys.
 * GetValueByProperty resolves each key by reading the matching member of the cast menu. Four quick
 * tasks are offered, one for each mapped phrase.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Menu 
{
    /// <summary>
    /// The DataContract name fixes the serialized name. The Sentence template builds the step text
    /// from the description, the comparison and the value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadContextMenuDoublePropertyVerification")]
    [Sentence("ContextMenu Settings", "{PropertyDescription}{Comparison}{Value}")]
    public class ContextMenuDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public ContextMenuDoublePropertyVerification()
            : base("radcontextmenu", typeof(IRadContextMenu))
        {
        }

        /// <summary>
        /// propertyName must be one of the four keys handled below, and value is the expected
        /// number.
        /// </summary>
        public ContextMenuDoublePropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radcontextmenu", element, value, typeof(IRadContextMenu), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            // The order follows the mapping below: mouse X, mouse Y, horizontal offset, vertical
            // offset.
            return new IQuickTask[] { new ContextMousePositionXQuickTask(), new ContextMousePositionYQuickTask(), new ContextHorizontalOffsetQuickTask(), new ContextVerticalOffsetQuickTask() };
        }


        protected override void InitializeDescriptionPropertyReference()
        {
            // The dotted keys are plain labels. The switch maps them to XMousePosition and
            // YMousePosition, not to a MousePosition member.
            DescriptionPropertyReference["mouse position X value"] = "MousePosition.X";
            DescriptionPropertyReference["mouse position Y value"] = "MousePosition.Y";
            DescriptionPropertyReference["horizontal offset"] = "HorizontalOffset";
            DescriptionPropertyReference["vertical offset"] = "VerticalOffset";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This default must be a mapped phrase, so a new step starts on the mouse X position.
            DefaultSentenceLoadParameters["PropertyDescription"] = "mouse position X value";
        }

        protected override Object GetValueByProperty(string name)
        {
            // The element is cast to the interface, so only members of IRadContextMenu are read.
            IRadContextMenu contextmenu = ControlElement.CastAs<IRadContextMenu>();

            switch (name)
            {
                case "MousePosition.X":
                    return contextmenu.XMousePosition;

                case "MousePosition.Y":
                    return contextmenu.YMousePosition;

                case "HorizontalOffset":
                    return contextmenu.HorizontalOffset;

                case "VerticalOffset":
                    return contextmenu.VerticalOffset;

                default:
                    // A key with no case, for example one added to the mapping alone, throws this
                    // exception.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
