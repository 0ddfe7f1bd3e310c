/*
 * Turns a border grid item into a pooled render element, choosing the element class first from the
 * item's runtime kind (horizontal, vertical or cross) and then from its border style.
 * CreateElement is the single entry point. It routes to one of three private builders that switch
 * on item.Border.Style and take every instance from the supplied ObjectPool instead of
 * constructing it. The horizontal and vertical builders follow the same rules, so a change to one
 * usually needs the same change in the other. Dotted and dashed styles use line elements with a
 * fresh pattern from GetDashArrayForType, while the cross builder creates nothing for them.
 */
namespace Telerik.Windows.Documents.UI
{
    using System;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders;
    using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.DoubleBorder;
    using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.LineBorder;
    using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.SingleBorder;
    using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.ThreeDBorder;

    /// <summary>
    /// Factory that creates elements used to render borders within the table grid.
    /// </summary>
    internal static class TableBorderFactory
    {
        /// <summary>
        /// Creates a render element for the specified <see cref="BorderGridItemBase"/>.
        /// </summary>
        /// <param name="item">Border grid item which should be rendered.</param>
        /// <param name="pool">Pool manager that provides instances of rendering elements.</param>
        /// <returns>Render element that represents specified <see cref="BorderGridItemBase"/>.</returns>
        public static TableBorderUIElement CreateElement(BorderGridItemBase item, ObjectPool pool)
        {
            TableBorderUIElement toReturn = null;
            // Exactly one branch is taken, in this order of type tests. A null item matches none
            // of them and ends in the ArgumentException below, as does any other
            // BorderGridItemBase subtype.
            if (item is HorizontalBorderGridItem)
            {
                toReturn = CreateHorizontalElement((HorizontalBorderGridItem)item, pool);
            }
            else if (item is VerticalBorderGridItem)
            {
                toReturn = CreateVerticalElement((VerticalBorderGridItem)item, pool);
            }
            else if (item is CrossBorderGridItem)
            {
                toReturn = CreateCrossElement((CrossBorderGridItem)item, pool);
            }
            else
            {
                // A new grid item kind needs its own branch here, otherwise rendering it throws.
                throw new ArgumentException("Unknown BorderGridItem type");
            }

            return toReturn;
        }

        /// <summary>
        /// Creates a render element for the specified <see cref="CrossBorderGridItem"/>.
        /// </summary>
        /// <param name="item">Border grid item which should be rendered.</param>
        /// <param name="pool">Pool manager that provides instances of rendering elements.</param>
        /// <returns>Render element that represents specified <see cref="CrossBorderGridItem"/>.</returns>
        private static TableBorderUIElement CreateCrossElement(CrossBorderGridItem item, ObjectPool pool)
        {
            TableBorderUIElement toReturn = null;
            // Each dotted or dashed style leaves toReturn null, as does any style without a case
            // here, so CreateElement can return null for cross items.
            switch (item.Border.Style)
            {
                case BorderStyle.Single:
                    toReturn = pool.CreateObject<SingleCrossBorder>();
                    break;
                case BorderStyle.Double:
                    toReturn = pool.CreateObject<DoubleCrossBorder>();
                    break;
                // Dotted and dashed cross joints get no element at all. Unlike the vertical and
                // horizontal builders, this builder produces no line element or dash pattern for
                // them.
                case BorderStyle.Dotted:
                case BorderStyle.DashSmallGap:
                case BorderStyle.Dashed:
                case BorderStyle.DotDash:
                case BorderStyle.DotDotDash:
                    toReturn = null;
                    break;
                case BorderStyle.ThreeDEmboss:
                    ThreeDCrossBorder crossBorderElementEmbossed = pool.CreateObject<ThreeDCrossBorder>();
                    // IsEngraved is assigned in both 3D branches, false as well as true, so the
                    // result does not depend on any value a pooled instance carried before.
                    crossBorderElementEmbossed.IsEngraved = false;
                    toReturn = crossBorderElementEmbossed;
                    break;
                case BorderStyle.ThreeDEngrave:
                    ThreeDCrossBorder crossBorderElementEngraved = pool.CreateObject<ThreeDCrossBorder>();
                    crossBorderElementEngraved.IsEngraved = true;
                    toReturn = crossBorderElementEngraved;
                    break;
            }

            return toReturn;
        }

        /// <summary>
        /// Creates a render element for the specified <see cref="VerticalBorderGridItem"/>.
        /// </summary>
        /// <param name="item">Border grid item which should be rendered.</param>
        /// <param name="pool">Pool manager that provides instances of rendering elements.</param>
        /// <returns>Render element that represents specified <see cref="VerticalBorderGridItem"/>.</returns>
        private static TableBorderUIElement CreateVerticalElement(VerticalBorderGridItem item, ObjectPool pool)
        {
            TableBorderUIElement toReturn = null;
            switch (item.Border.Style)
            {
                case BorderStyle.Single:
                    {
                        // A single border thinner than one unit is drawn by the line element
                        // instead of SingleVerticalBorder. For example, a thickness of 0.5 takes
                        // this branch, while 1 or more takes the else branch.
                        if (item.Border.Thickness < 1)
                        {
                            LineVerticalBorder lineBorder = pool.CreateObject<LineVerticalBorder>();
                            // DashArray is cleared explicitly so the line is solid even if the
                            // pool hands back a line element that was earlier given a dash pattern
                            // by the dotted and dashed cases below.
                            lineBorder.DashArray = null;
                            toReturn = lineBorder;
                        }
                        else
                        {
                            toReturn = pool.CreateObject<SingleVerticalBorder>();
                        }

                        break;
                    }

                case BorderStyle.Double:
                    {
                        toReturn = pool.CreateObject<DoubleVerticalBorder>();
                        break;
                    }

                // These five styles share one element type and differ only in the pattern from
                // GetDashArrayForType, which throws for any style outside this list.
                case BorderStyle.Dotted:
                case BorderStyle.DashSmallGap:
                case BorderStyle.Dashed:
                case BorderStyle.DotDash:
                case BorderStyle.DotDotDash:
                    {
                        LineVerticalBorder lineBorder = pool.CreateObject<LineVerticalBorder>();
                        lineBorder.DashArray = GetDashArrayForType(item.Border.Style);
                        toReturn = lineBorder;
                        break;
                    }

                case BorderStyle.ThreeDEmboss:
                    {
                        ThreeDVerticalBorder threeDEmbossBorder = pool.CreateObject<ThreeDVerticalBorder>();
                        // Emboss and engrave share ThreeDVerticalBorder and differ only in
                        // IsEngraved: false here and true in the next case.
                        threeDEmbossBorder.IsEngraved = false;
                        toReturn = threeDEmbossBorder;
                        break;
                    }

                case BorderStyle.ThreeDEngrave:
                    {
                        ThreeDVerticalBorder threeDEngraveBorder = pool.CreateObject<ThreeDVerticalBorder>();
                        threeDEngraveBorder.IsEngraved = true;
                        toReturn = threeDEngraveBorder;
                        break;
                    }
            }

            return toReturn;
        }

        /// <summary>
        /// Creates a render element for the specified <see cref="HorizontalBorderGridItem"/>.
        /// </summary>
        /// <param name="item">Border grid item which should be rendered.</param>
        /// <param name="pool">Pool manager that provides instances of rendering elements.</param>
        /// <returns>Render element that represents specified <see cref="HorizontalBorderGridItem"/>.</returns>
        private static TableBorderUIElement CreateHorizontalElement(HorizontalBorderGridItem item, ObjectPool pool)
        {
            TableBorderUIElement toReturn = null;
            switch (item.Border.Style)
            {
                case BorderStyle.Single:
                    {
                        // This uses the same thickness threshold as the vertical builder, so
                        // horizontal and vertical single borders of equal thickness pick matching
                        // element kinds.
                        if (item.Border.Thickness < 1)
                        {
                            LineHorizontalBorder lineBorder = pool.CreateObject<LineHorizontalBorder>();
                            // This is reset for the same reason as in the vertical builder, since
                            // a pooled line element may already have received a dash pattern.
                            lineBorder.DashArray = null;
                            toReturn = lineBorder;
                        }
                        else
                        {
                            toReturn = pool.CreateObject<SingleHorizontalBorder>();
                        }

                        break;
                    }

                case BorderStyle.Double:
                    {
                        toReturn = pool.CreateObject<DoubleHorizontalBorder>();
                        break;
                    }

                case BorderStyle.Dotted:
                case BorderStyle.DashSmallGap:
                case BorderStyle.Dashed:
                case BorderStyle.DotDash:
                case BorderStyle.DotDotDash:
                    {
                        LineHorizontalBorder lineBorder = pool.CreateObject<LineHorizontalBorder>();
                        // Each call gets a new DoubleCollection, so two elements never share one
                        // pattern instance.
                        lineBorder.DashArray = GetDashArrayForType(item.Border.Style);
                        toReturn = lineBorder;
                        break;
                    }

                case BorderStyle.ThreeDEmboss:
                    {
                        ThreeDHorizontalBorder threeDEmbossBorder = pool.CreateObject<ThreeDHorizontalBorder>();
                        threeDEmbossBorder.IsEngraved = false;
                        toReturn = threeDEmbossBorder;
                        break;
                    }

                case BorderStyle.ThreeDEngrave:
                    {
                        ThreeDHorizontalBorder threeDEngraveBorder = pool.CreateObject<ThreeDHorizontalBorder>();
                        threeDEngraveBorder.IsEngraved = true;
                        toReturn = threeDEngraveBorder;

                        break;
                    }
            }

            return toReturn;
        }

        /// <summary>
        /// Maps the five dotted and dashed styles to alternating drawn and skipped lengths,
        /// starting with a drawn segment. For example, DotDash {1, 1, 4, 1} draws 1, skips 1, draws
        /// 4, skips 1 and then repeats. A new collection is built on every call.
        /// </summary>
        private static DoubleCollection GetDashArrayForType(BorderStyle style)
        {
            DoubleCollection toReturn = null;
            switch (style)
            {
                case BorderStyle.Dotted:
                    toReturn = new DoubleCollection
                    {
                        1, 1
                    };
                    break;
                case BorderStyle.DashSmallGap:
                    toReturn = new DoubleCollection
                    {
                        4, 1
                    };
                    break;
                case BorderStyle.Dashed:
                    toReturn = new DoubleCollection
                    {
                        4, 4
                    };
                    break;
                case BorderStyle.DotDash:
                    toReturn = new DoubleCollection
                    {
                        1, 1, 4, 1
                    };
                    break;
                case BorderStyle.DotDotDash:
                    toReturn = new DoubleCollection
                    {
                        1, 1, 1, 1, 4, 1
                    };
                    break;
            }

            // Any other style, such as Single or Double, reaches this point with null and is
            // rejected instead of returned.
            if (toReturn == null)
            {
                throw new ArgumentException("Unsupported BorderStyle");
            }

            return toReturn;
        }
    }
}
