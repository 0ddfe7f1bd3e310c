/*
 * Wraps a horizontal bullet graph for UI tests. Its part properties each search anew under the
 * graph and return the first qualitative range container, positioning indicator panel, comparative
 * measures container and quantitative scale container found. The featured measure property instead
 * returns every presenter found. The only stored value is the graph type name, captured once when
 * the reference is assigned.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 

 
	/// <summary>
	/// Represents a control that provides members for working with RadHorizontalBulletGraph.</summary>
	public class RadHorizontalBulletGraph : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
        private string type;
		
		#endregion

		#region Public Properties

        public QualitativeRangeContainer HorizontalQualitativeRangeContainer
		{
			get
			{
				return Find.ByType<QualitativeRangeContainer>();
			}
		}

        public PositioningIndicatorPanel HorizontalPositioningIndicatorPanel
		{
			get
			{
				return Find.ByType<PositioningIndicatorPanel>();
			}
		}

        public IList<FeaturedMeasurePresenter> HorizontalFeaturedMeasurePresenter
		{
			get
			{
				// Unlike the other parts, every presenter found is returned, as a list.
				return Find.AllByType<FeaturedMeasurePresenter>();
			}
		}

        public ComparativeMeasuresContainer HorizontalComparativeMeasuresContainer
		{
			get
			{
                return Find.ByType<ComparativeMeasuresContainer>();
			}
		}

        public QuantitativeScaleContainer HorizontalQuantitativeScaleContainer
		{
			get
			{
                return Find.ByType<QuantitativeScaleContainer>();
			}
		}

        public BulletGraphTypes BulletGraphType
        {
            // Enum.Parse is case-sensitive here, so BulletGraphTypes needs a member named exactly
            // radhorizontalbulletgraph or the parse throws.
            get { return (BulletGraphTypes)Enum.Parse(typeof(BulletGraphTypes), XamlTag); }
        }
        
        public virtual string Type
        {
            get { return type; }
        }

        public override string XamlTag
		{
			get
			{
				return "radhorizontalbulletgraph";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Captured after the base call and kept until the reference is assigned again.
            type = BulletGraphType.ToString();
        }
    }
}
