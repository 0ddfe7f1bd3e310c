/*
 * Counts the elements passed to Update and sets flags when an element's descriptor points at a
 * page URL matched by crmRegex, or when its control type comes from one of three control
 * assemblies. Each flag starts false, turns true at the first match and is never reset, so later
 * calls skip that check.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Text.RegularExpressions;

namespace ArtOfTest.WebAii.Design.Tracking
{
    class ElementStatistics
    {
        /// <summary>
        /// IsMatch searches anywhere in the URL, so a host such as "eu1.my.salesforce.com" or
        /// "x.force.com" inside a longer address matches.
        /// </summary>
        Regex crmRegex;

        public int ElementCount { get; private set; }

        public bool HaveSalesforceElements { get; private set; }

        public bool HaveKendoElements { get; private set; }

        public bool HaveKendoAngularElements { get; private set; } 

        public bool HaveTelerikBlazorElements { get; private set; }

        public ElementStatistics()
        {
            crmRegex = new Regex(".*\\.salesforce.com|\\.force.com");
        }

        public void Update(ElementNode node)
        {
            // Counted before the null check, so a null node or a node without a descriptor still
            // adds to ElementCount.
            ElementCount++;

            var descriptor = node?.AssociatedDescriptor;
            if (descriptor == null)
            {
                return;
            }

            if (!HaveSalesforceElements)
            {
                var uri = descriptor.PageUri as PageUri;
                if ((uri != null) && crmRegex.IsMatch(uri.EntireUrl))
                {
                    HaveSalesforceElements = true;
                }
            }

            var assembly = descriptor.HtmlControlType.Assembly.FullName;

            // Assembly.FullName begins with the simple name followed by a comma and then the
            // version. The trailing comma in each prefix keeps the plain KendoUI check from also
            // matching the Angular assembly, whose name continues with ".Angular".
            if (!HaveKendoElements && assembly.StartsWith("Telerik.TestingFramework.Controls.KendoUI,", StringComparison.Ordinal))
            {
                HaveKendoElements = true;
            }

            if (!HaveKendoAngularElements && assembly.StartsWith("Telerik.TestingFramework.Controls.KendoUI.Angular,", StringComparison.Ordinal))
            {
                HaveKendoAngularElements = true;
            }

            if (!HaveTelerikBlazorElements && assembly.StartsWith("Telerik.TestingFramework.Controls.SynoNia.Blazor,", StringComparison.Ordinal))
            {
                HaveTelerikBlazorElements = true;
            }
        }
    }

}
