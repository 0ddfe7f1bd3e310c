/*
 * Wraps a vertical bullet graph and gives typed access to its parts, each found by a type search
 * on every read. When a reference is assigned, the graph also derives its BulletGraphType from
 * XamlTag and stores the type's name in a field that Type returns.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class RadVerticalBulletGraph : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Null until AssignReference runs; Type returns it unchanged.
        /// </summary>
        private string type;

        public RadVerticalBulletGraph()
        {
        }

        public BulletGraphTypes BulletGraphType
        {
            get
            {
                // This overload of Enum.Parse matches case-sensitively. It succeeds only if
                // BulletGraphTypes has a member spelled exactly radverticalbulletgraph; otherwise
                // it throws ArgumentException.
                return (BulletGraphTypes) Enum.Parse(typeof(BulletGraphTypes), this.XamlTag);
            }
        }

        public IList<FeaturedMeasurePresenter> VerticalFeaturedMeasurePresenter
        {
            get
            {
                return base.Find.AllByType<FeaturedMeasurePresenter>();
            }
        }

        public ComparativeMeasuresContainer VerticalComparativeMeasuresContainer
        {
            get
            {
                return base.Find.ByType<ComparativeMeasuresContainer>();
            }
        }

        public PositioningIndicatorPanel VerticalPositioningIndicatorPanel
        {
            get
            {
                return base.Find.ByType<PositioningIndicatorPanel>();
            }
        }

        public QualitativeRangeContainer VerticalQualitativeRangeContainer
        {
            get
            {
                return base.Find.ByType<QualitativeRangeContainer>();
            }
        }

        public QuantitativeScaleContainer VerticalQuantitativeScaleContainer
        {
            get
            {
                return base.Find.ByType<QuantitativeScaleContainer>();
            }
        }

        public virtual string Type
        {
            get
            {
                return this.type;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radverticalbulletgraph";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // Parsing and then calling ToString gives the member's name, so Type holds the enum's
            // spelling of the tag. A failed parse makes AssignReference throw after the base call
            // has already run.
            this.type = this.BulletGraphType.ToString();
        }
    }
}
