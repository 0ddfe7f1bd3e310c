/*
 * Lets the recorder find series item labels inside a chart area and offers label count and label
 * text checks, while recording no actions. Unlike the other chart translators here, its single
 * locator also carries a hierarchy constraint, so a seriesitemlabel match is qualified by a second
 * expression on the labels panel tag. The expression is built on the first read of Locators and
 * cached, and TranslateCommand declines every command.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using ArtOfTest.Common.Design.Extensibility;

    /// <summary>
    /// Contains all action definitions for RadChart's Item Label Panel.
    /// </summary>
    public class ChartSeriesItemLabelTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// A cache for Locators that is filled once, together with its hierarchy constraint.
        /// </summary>
        private IFindExpression[] findExpressions;
        
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f = new XamlFindExpression("XamlTagBase=seriesitemlabel");
                    // The constraint pairs an expression on the labelspanel tag, with its leading
                    // tilde kept as written, with the position list {-1}; both are passed to
                    // HierarchyConstraint unchanged.
                    f.AddHierarchyConstraint(new HierarchyConstraint(new XamlFindExpression("XamlTagBase=~labelspanel"), new int[] { -1 }));

                    this.findExpressions = new XamlFindExpression[] { f };
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Xaml.ChartSeriesItemLabel); }
        }

        public override Type[] ParentLocators
        {
            // The parent is the chart area, not the chart panel that the series translators use.
            get { return new Type[] { typeof(ChartAreaTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // ChartAreaTranslator also offers SeriesItemLabelCountVerification, so the count check
            // is available from both element kinds.
            return new Type[] { typeof(SeriesItemLabelCountVerification), typeof(SeriesItemLabelTextVerification) };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Every command is declined, with a null descriptor and a false result.
            recordedDescriptor = null;

            return false;
        }
    }
}
