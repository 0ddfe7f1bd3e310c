/*
 * Verifies a tile view item's index against an expected integer. The one phrase "item index" maps
 * to "ItemIndex", and "item index" is also the default phrase. "ItemIndex" is the only name
 * GetValueByProperty reads. ItemIndexQuickTask is the only offered task, and it builds this class
 * with that same name.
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
    [DataContract(Name = "RadTileViewItemIntegerPropertyVerification")]
    [Sentence("TileViewItem Index", "{PropertyDescription}{Comparison}{Value}")]
    public class TileViewItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        public TileViewItemIntegerPropertyVerification()
            : base("radtileviewitem", typeof(IRadTileViewItem))
        {
        }

        /// <summary>
        /// propertyName must be "ItemIndex" for GetValueByProperty to succeed; propertyDescription
        /// is free text such as "'Docs' index".
        /// </summary>
        public TileViewItemIntegerPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radtileviewitem", element, value, typeof(IRadTileViewItem), propertyName, propertyDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new ItemIndexQuickTask()
            };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["item index"] = "ItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        /// <summary>
        /// Any other name throws InvalidOperationException, so a phrase added to
        /// DescriptionPropertyReference also needs a case here.
        /// </summary>
        protected override Object GetValueByProperty(string name)
        {
            IRadTileViewItem item = ControlElement.CastAs<IRadTileViewItem>();
            switch (name)
            {
                case "ItemIndex":
                    return item.ItemIndex;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
