/*
 * Chooses the chart label template from the data point's value: a value of exactly zero gets
 * EmptyTemplate, and any other value gets NormalTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

namespace ArtOfTest.WebAii.Design.UI
{
    public class LabelTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalTemplate { get; set; }
        public DataTemplate EmptyTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The cast throws InvalidCastException when the item is any other type.
            CategoricalDataPoint dataPoint = (CategoricalDataPoint)item;

            if (dataPoint.Value == 0)
            {
                return this.EmptyTemplate;
            }

            return this.NormalTemplate;
        }
    }
}
