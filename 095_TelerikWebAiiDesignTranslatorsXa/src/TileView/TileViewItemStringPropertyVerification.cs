/*
 * Verifies a tile view item's header text against an expected string. The single phrase "header
 * text" maps to "HeaderText", which is also the default phrase and the only name
 * GetValueByProperty reads. ItemHeaderTextQuickTask, the only offered task, builds this class with
 * that same name.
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
    [DataContract(Name = "RadTileViewItemStringPropertyVerification")]
    [Sentence("TileViewItem Text", "{PropertyDescription}{Comparison}{Value}")]
    public class TileViewItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public TileViewItemStringPropertyVerification()
            : base("radtileviewitem", typeof(IRadTileViewItem))
        {
        }

        /// <summary>
        /// value is the expected header text; it may be null when the item's header text is null.
        /// </summary>
        public TileViewItemStringPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radtileviewitem", element, value, typeof(IRadTileViewItem), propertyName, propertyDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                 new ItemHeaderTextQuickTask()
            };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["header text"] = "HeaderText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "header text";
        }

        /// <summary>
        /// Returns the live HeaderText of the target, possibly null. Every other name throws
        /// InvalidOperationException, so each new phrase needs a case here.
        /// </summary>
        protected override Object GetValueByProperty(string name)
        {
            IRadTileViewItem item = ControlElement.CastAs<IRadTileViewItem>();
            switch (name)
            {
                case "HeaderText":
                    return item.HeaderText;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
