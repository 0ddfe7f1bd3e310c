/*
 * Groups the bullet graph translators under one entry, whose name the base group builds from
 * ControlName as "BulletGraph for Xaml Translators". LoadLocators creates one instance of each of
 * the twelve translators and adds it to Translators. Their ParentLocators link them into a tree.
 * The horizontal and vertical graph translators sit at the top. The three containers, the featured
 * measure presenter and the positioning indicator panel name those two as parents. The comparative
 * measure and the two label tick translators each name a container as parent.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    #region BulletGraph Translator Group

    public class BulletGraphGroup : RadControlTranslatorGroup
    {
        #region Properties

        #region Control Name

        public override string ControlName
        {
            get
            {
                return "BulletGraph";
            }
        }

        #endregion

        #region Icon

        public override Image IdentifyIcon
        {
            get
            {
                // Replaces the generic control icon that the base group returns with the bullet
                // graph image from the resources.
                return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.BulletGraph;
            }
        }

        #endregion

        #region Technology

        public override TechnologyType TechnologyType
        {
            get
            {
                // Keeps the base default, matching the Silverlight and WPF support reported by
                // each translator in this group.
                return base.TechnologyType;
            }
        }

        #endregion

        #endregion

        #region Methods: Load Locators

        /// <summary>
        /// Each call adds new instances of all twelve translators to Translators, in the order
        /// written below.
        /// </summary>
        public override void LoadLocators()
        {
            //BarItem
            Translators.Add(new BarItemTranslator());

            //BarStackPanel
            Translators.Add(new BarStackPanelTranslator());

            //ComparativeMeasuresContainer
            Translators.Add(new ComparativeMeasuresContainerTranslator());

            //HorizontalLabelTick
            Translators.Add(new HorizontalLabelTickTranslator());

            //QualitativeRangeContainer
            Translators.Add(new QualitativeRangeContainerTranslator());

            //QuantitativeScaleContainer
            Translators.Add(new QuantitativeScaleContainerTranslator());

            //RadHorizontalBulletGraph
            Translators.Add(new RadHorizontalBulletGraphTranslator());

            //RadVerticalBulletGraph
            Translators.Add(new RadVerticalBulletGraphTranslator());

            //ComparativeMeasure
            Translators.Add(new ComparativeMeasureTranslator());

            //VerticalLabelTick
            Translators.Add(new VerticalLabelTickTranslator());

            //PositioningIndicatorPanel
            Translators.Add(new PositioningIndicatorPanelTransaltor());    

            //FeaturedMeasurePresenter
            Translators.Add(new FeaturedMeasurePresenterTransaltor());
        }

        #endregion
    }

    #endregion
}
