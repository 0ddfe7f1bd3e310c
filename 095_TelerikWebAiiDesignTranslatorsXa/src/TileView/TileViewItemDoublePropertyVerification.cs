/*
 * Verifies a tile view item's minimized width or height against an expected double.
 * DescriptionPropertyReference maps each phrase a sentence shows to a property name, and
 * GetValueByProperty switches on that name. Each phrase key therefore needs a matching case.
 * GetQuickTasks offers one task per property, and each of those tasks builds this class with the
 * matching property name; "minimized width" is the default phrase.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    [Serializable]
    [Sentence("TileViewItem Dimensions", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "RadTileViewItemDoublePropertyVerification")]
    public class TileViewItemDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public TileViewItemDoublePropertyVerification()
            : base("radtileviewitem", typeof(IRadTileViewItem))
        {
        }

        public TileViewItemDoublePropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radtileviewitem", element, value, typeof(IRadTileViewItem), propertyName, propertyDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            // A new array is returned on each call, listing the width task before the height task.
            return new IQuickTask[]
            {
                new ItemMinimizedWidthQuickTask(),
                new ItemMinimizedHeightQuickTask()
            };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The values must equal the case labels in GetValueByProperty exactly, including case,
            // or reading the value throws.
            DescriptionPropertyReference["minimized width"] = "MinimizedWidth";
            DescriptionPropertyReference["minimized height"] = "MinimizedHeight";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "minimized width";
        }

        /// <summary>
        /// Reads the live value from the target cast to IRadTileViewItem and returns it boxed. A
        /// name with no case, e.g. "Width", reaches the exception, which quotes the name.
        /// </summary>
        protected override Object GetValueByProperty(string name)
        {
            IRadTileViewItem item = ControlElement.CastAs<IRadTileViewItem>();
            switch (name)
            {
                case "MinimizedWidth":
                    return item.MinimizedWidth;

                case "MinimizedHeight":
                    return item.MinimizedHeight;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
