/*
 * Lets a Style written for Border drive a rectangle shape: each setter whose property appears in
 * the map is translated to a shape key and stored with SetValueFromStyle, and every other setter
 * is ignored.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    abstract class StyleableRectangle : StyleableShape, IRectangle
    {
        /// <summary>
        /// Maps the Border and element properties a style may set to the shape's integer property
        /// keys; it is filled once in the static constructor and only read afterwards.
        /// </summary>
        static readonly Dictionary<DependencyProperty, int> propertyMatchDict;
        
        static StyleableRectangle()
        {
            propertyMatchDict = new Dictionary<DependencyProperty, int>
                {
                    {Border.BorderBrushProperty,ShapePropertyKeys.StrokePropertyKey},
                    {Border.BackgroundProperty,ShapePropertyKeys.FillPropertyKey},
                    {Border.BorderThicknessProperty,ShapePropertyKeys.StrokeThicknessPropertyKey},
                    {Panel.ZIndexProperty,ShapePropertyKeys.ZIndexPropertyKey},
                    {UIElement.VisibilityProperty,ShapePropertyKeys.VisibilityPropertyKey}
                };
        }

        protected override void ApplyStyle(Style style)
        {
            foreach (Setter setter in style.Setters)
            {
                if (setter != null)
                {
                    int key = this.GetPropertyKeyByDependencyProperty(setter.Property);

                    if (key != -1)
                    {
                        // BorderThickness holds a Thickness with four sides, while the shape keeps
                        // a single stroke value, so the Thickness is first reduced by
                        // XamlRectangle.GetStrokeFromThickness; the setter value must therefore be
                        // a Thickness or the cast throws.
                        if (key == ShapePropertyKeys.StrokeThicknessPropertyKey)
                        {
                            Thickness thickness = (Thickness)setter.Value;

                            this.SetValueFromStyle(key, XamlRectangle.GetStrokeFromThickness(thickness));
                        }
                        else
                        {
                            this.SetValueFromStyle(key, setter.Value);
                        }
                    }
                }
            }
        }

        protected override int GetPropertyKeyByDependencyProperty(DependencyProperty property)
        {
            int key;
            // An unmapped property yields -1, which ApplyStyle uses as the signal to skip the
            // setter.
            if (!propertyMatchDict.TryGetValue(property, out key))
            {
                key = -1;
            }

            return key;
        }
    }
}
