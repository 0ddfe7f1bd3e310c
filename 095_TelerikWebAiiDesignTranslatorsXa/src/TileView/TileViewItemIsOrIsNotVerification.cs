/*
 * Verifies whether a tile view item is or is not restored, maximized or minimized. Each phrase in
 * DescriptionPropertyReference maps to one boolean property that GetValueByProperty reads from the
 * live item. The three offered quick tasks each build this class for one of those names. The
 * sentence template puts the IsOrIsNot slot between "Item" and the phrase, and the default phrase
 * is "restored".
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
    [Sentence("TileViewItem State", "Item{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name = "RadTileViewItemIsOrIsNotVerification")]
    public class TileViewItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public TileViewItemIsOrIsNotVerification()
            : base("radtileviewitem", typeof(IRadTileViewItem))
        {
        }

        /// <summary>
        /// descriptionStart and stateDescription come from a quick task's DescriptionStart and
        /// PropertyDescription, e.g. "'Docs'" and "maximized", while propertyName selects the
        /// switch case.
        /// </summary>
        public TileViewItemIsOrIsNotVerification(FrameworkElement element, Object value, string propertyName, string descriptionStart, string stateDescription)
            : base("radtileviewitem", element, value, typeof(IRadTileViewItem), propertyName, descriptionStart, stateDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            // A new array is returned on each call, in the order maximized, minimized, restored.
            return new IQuickTask[]
            {
                 new ItemIsMaximizedQuickTask(),
                 new ItemIsMinimizedQuickTask(),
                 new ItemIsRestoredQuickTask()
            };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Three phrases map one-to-one onto the three switch cases below; renaming either side
            // alone breaks the lookup.
            DescriptionPropertyReference["restored"] = "IsRestored";
            DescriptionPropertyReference["maximized"] = "IsMaximized";
            DescriptionPropertyReference["minimized"] = "IsMinimized";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "restored";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsRestored";
        }

        /// <summary>
        /// Returns the boolean boxed as an object. A name outside the three cases throws, and the
        /// message includes the name.
        /// </summary>
        protected override Object GetValueByProperty(string name)
        {
            IRadTileViewItem item = ControlElement.CastAs<IRadTileViewItem>();
            switch (name)
            {
                case "IsRestored":
                    return item.IsRestored;

                case "IsMaximized":
                    return item.IsMaximized;            

                case "IsMinimized":
                    return item.IsMinimized;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
