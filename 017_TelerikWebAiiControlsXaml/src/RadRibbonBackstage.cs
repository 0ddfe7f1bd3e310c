/*
 * Wraps a ribbon backstage for tests. RadRibbonBackstageItems searches the backstage's descendants
 * for every element exposed as IRadRibbonBackstageItem, and XamlTag identifies the element as
 * "radribbonbackstage".
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadRibbonBackstage : ContentControl, IRadRibbonBackstage
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public RadRibbonBackstage() : base() { }

        /// <summary>
        /// Nothing is kept between calls; read the property again after the backstage changes to
        /// see its current items.
        /// </summary>
        public IList<IRadRibbonBackstageItem> RadRibbonBackstageItems { get { return Find.AllByType<IRadRibbonBackstageItem>(); } }

        public override string XamlTag
        {
            get
            {
                return "radribbonbackstage";
            }
        }
    }
}
