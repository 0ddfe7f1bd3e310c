/*
 * Describes x-axis items to the recording and verification tooling. Elements tagged axisxitem2d
 * are matched and mapped to ChartXAxisItem. They are located under the x-axis translator and
 * offered a text check and a tick-color check. Captured commands are always declined, so the
 * translator only locates items and lists their verifications.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Charting;
using Telerik.WebAii.Controls.Xaml.Charting;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class ChartXAxisItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Cache for Locators, which is null until the getter first runs.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the find expressions to locate this control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The ?? assignment creates the axisxitem2d expression on the first read only.
                // Repeated reads return the identical array.
                return findExpressions ??
                       (findExpressions = new[] { new XamlFindExpression("XamlTagBase=axisxitem2d") });
            }
        }

        /// <summary>
        /// Gets the control type.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(ChartXAxisItem );
            }
        }

        /// <summary>
        /// Gets the native parent type
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // The x-axis translator is the parent here, as it is for the x-axis label
                // translator, so both are resolved within the same axis.
                return new Type[] {
                                 typeof(ChartXAxisTranslator)
                             };
            }
        }

        public Type[] GetVerifications()
        {
            // Two checks are returned, text first and then tick color.
            return new Type[] {
                                  typeof(XAxisItemTextVerification),
                                  typeof(XAxisItemTickColorVerification)            
            };
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Null and false signal that this translator produced no descriptor.
            recordedDescriptor = null;
            return false;
        }
    }
}
