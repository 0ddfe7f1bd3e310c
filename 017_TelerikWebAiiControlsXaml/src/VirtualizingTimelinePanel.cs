/*
 * Wraps a timeline panel element for test automation. Its tag is fixed, and the obsolete GroupText
 * only returns the inherited Text.
 */
#pragma warning disable 1591

using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ComboBox = ArtOfTest.WebAii.Silverlight.UI.ComboBox;

namespace Telerik.WebAii.Controls.Xaml
{
    public class VirtualizingTimelinePanel : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        public VirtualizingTimelinePanel()
        {
        }

        [Obsolete("Use .Text instead.")]
        public string GroupText
        {
            get { return Text; }
        }

        public override string XamlTag
        {
            get
            {
                // A constant string, so this tag does not depend on any mapping lookup.
                return "virtualizingtimelinepanel";
            }
        }
    }
}
