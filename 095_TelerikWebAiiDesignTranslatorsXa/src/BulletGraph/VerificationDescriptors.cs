/*
 * Serializable verification descriptors for bullet graph parts. Each pairs a tag name and control
 * type with a switch that rereads a named property from the live element. Each also lists the
 * quick tasks that create it during recording. Parameterless constructors set only the tag name
 * and control type. The full constructors also take the element, expected value, property name and
 * a description. The DataContract names are fixed strings, so the serialized contract names do not
 * follow class renames.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    /// <summary>
    /// Verifies the number of bar items in a bar container.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphBarItemsCountVerification")]
    public class BarItemsCountVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public BarItemsCountVerification()
            : base("barcontainer", typeof(BarContainer))
        { }

        public BarItemsCountVerification(FrameworkElement element, object value, string propertyName)
            : base("barcontainer", element, value, typeof(BarContainer), propertyName, "Bar items count")
        { }

        #region Overrides

        /// <summary>
        /// Rereads the value when the verification runs. Only "BarItems.Count" is recognized; any
        /// other name throws InvalidOperationException with that name in the message.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            BarContainer barContainer = this.ControlElement.CastAs<BarContainer>();

            switch (name)
            {
                case "BarItems.Count":
                    return barContainer.BarItems.Count;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion //Overrides

        #region IQuickTasks Members

        /// <summary>
        /// A new quick task is created on each call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new BarItemsCountQuickTask() };
        }

        #endregion
    }


    /// <summary>
    /// Verifies the number of rectangle items in a comparative measures container.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphRectangleItemsCountVerification")]
    public class RectangleItemsCountVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public RectangleItemsCountVerification()
            : base("comparativemeasurescontainer", typeof(ComparativeMeasuresContainer))
        { }

        public RectangleItemsCountVerification(FrameworkElement element, object value, string propertyName)
            : base("comparativemeasurescontainer", element, value, typeof(ComparativeMeasuresContainer), propertyName, "Rectangle items count")
        { }

        #region Overrides

        /// <summary>
        /// Only "RectangleItems.Count" is handled; any other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ComparativeMeasuresContainer comparativeMeasuresContainer = this.ControlElement.CastAs<ComparativeMeasuresContainer>();

            switch (name)
            {
                case "RectangleItems.Count":
                    return comparativeMeasuresContainer.RectangleItems.Count;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion //Overrides

        #region IQuickTasks Members
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RectangleItemsCountQuickTask() };
        }
        #endregion
    }

    /// <summary>
    /// Verifies a rectangle item's color by its string value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphRectangleItemColorVerification")]
    public class RectangleItemColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public RectangleItemColorVerification()
            : base("rectangleitem", typeof(RectangleItem))
        { }

        public RectangleItemColorVerification(FrameworkElement element, object value, string propertyName)
            : base("rectangleitem", element, value, typeof(RectangleItem), propertyName, "Rectangle item color")
        { }

        #region Overrides

        /// <summary>
        /// Only "RectangleItemColorValue" is handled; any other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            RectangleItem rectangleItem = this.ControlElement.CastAs<RectangleItem>();

            switch (name)
            {
                case "RectangleItemColorValue":
                    return rectangleItem.RectangleItemColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion //Overrides

        #region IQuickTasks Members
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RectangleItemColorQuickTask() };
        }
        #endregion
    }

    /// <summary>
    /// One descriptor covers both height and width of a rectangle item. The property name chosen at
    /// creation selects the dimension.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphRectangleItemDimensionsVerification")]
    public class RectangleItemDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public RectangleItemDimensionsVerification()
            : base("rectangleitem", typeof(RectangleItem))
        { }

        /// <summary>
        /// Unlike the other descriptors here, the description comes from the caller and is not
        /// fixed. This lets the height and width tasks label their checks differently.
        /// </summary>
        public RectangleItemDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("rectangleitem", element, value, typeof(RectangleItem), propertyName, propertyDescription)
        { }

        #region Overrides

        /// <summary>
        /// For example, the name "Width" returns rectangleItem.Width. A name other than "Height" or
        /// "Width" throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            RectangleItem rectangleItem = this.ControlElement.CastAs<RectangleItem>();

            switch (name)
            {
                case "Height":
                    return rectangleItem.Height;
                case "Width":
                    return rectangleItem.Width;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion //Overrides

        #region IQuickTasks Members

        /// <summary>
        /// Two tasks are offered, height first and then width.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RectangleItemHeightQuickTask(), new RectangleItemWidthQuickTask() };
        }
        #endregion
    }
}
