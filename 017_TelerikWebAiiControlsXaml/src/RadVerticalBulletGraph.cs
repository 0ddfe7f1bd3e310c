/*
 * Wraps a vertical bullet graph element for automation. Each container property searches the
 * element's subtree at the moment it is read, so its result reflects the current UI rather than a
 * stored snapshot. The only stored state is the type string: AssignReference fills it after the
 * base class binds the element, and Type returns null until then.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadVerticalBulletGraph : Control
    {
        private string type;

        public RadVerticalBulletGraph()
        {

        }

        public QualitativeRangeContainer VerticalQualitativeRangeContainer
        {
            get
            {
                return Find.ByType<QualitativeRangeContainer>();
            }
        }

        public PositioningIndicatorPanel VerticalPositioningIndicatorPanel
        {
            get
            {
                return Find.ByType<PositioningIndicatorPanel>();
            }
        }

        /// <summary>
        /// Returns every matching presenter, while the neighbouring properties return only the
        /// first match of their type.
        /// </summary>
        public IList<FeaturedMeasurePresenter> VerticalFeaturedMeasurePresenter
        {
            get
            {
                return Find.AllByType<FeaturedMeasurePresenter>();
            }
        }

        public ComparativeMeasuresContainer VerticalComparativeMeasuresContainer
        {
            get
            {
                return Find.ByType<ComparativeMeasuresContainer>();
            }
        }

        public QuantitativeScaleContainer VerticalQuantitativeScaleContainer
        {
            get
            {
                return Find.ByType<QuantitativeScaleContainer>();
            }
        }

        public BulletGraphTypes BulletGraphType
        {
            get
            {

                // Maps the XAML tag string onto a BulletGraphTypes member by name; Enum.Parse
                // throws ArgumentException when no member matches.
                return (BulletGraphTypes)Enum.Parse(typeof(BulletGraphTypes), XamlTag);
            }
        }

        public virtual string Type
        {
            get
            {
                return type;
            }
        }

        public override string XamlTag
        {
            get { return "radverticalbulletgraph"; }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);

            // Stores the parsed type name so Type can return it without parsing again.
            type = BulletGraphType.ToString();
        }
    }
}
