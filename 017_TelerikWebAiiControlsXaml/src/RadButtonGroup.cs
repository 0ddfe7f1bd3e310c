using System;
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
    /// <summary>
    /// Handles automation requests for RadButtonGroup objects.
    /// </summary>
    public class RadButtonGroup : ItemsControl, IRadButtonGroup
    {
        /// <summary>
        /// Filled on first read and then kept; later changes to the group's children are not picked
        /// up by this object.
        /// </summary>
        IList<IRadButtonGroupItem> buttongroupitems;

        /// <summary>
        /// Constructor
        /// </summary>
        public RadButtonGroup() : base() { }

        /// <summary>
        /// Returns a collection of IRadButtonGroupItem objects.  Use WaitForExists to ensure collection is synched
        /// </summary>
        public IList<IRadButtonGroupItem> RadButtonGroupItems {
            get {
                // If this is the first time, we need to assign the references and wrap the button group items
                if (buttongroupitems == null) {
                    // The list is created before the panel check, so a missing panel leaves an
                    // empty list cached for good.
                    buttongroupitems = new List<IRadButtonGroupItem>();
                    ArtOfTest.WebAii.Silverlight.FrameworkElement buttongrouppanelelement = ButtonGroupPanel;
                    // Only direct children of the panel are checked, and only those whose tag is
                    // radbuttongroupitem are kept; other children are skipped.
                    if (buttongrouppanelelement != null)
                        foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement buttongroupitem in buttongrouppanelelement.Children)
                            if ("radbuttongroupitem".Equals(buttongroupitem.XamlTag))
                                buttongroupitems.Add(buttongroupitem.CastAs<IRadButtonGroupItem>());
                }
                return buttongroupitems;
            }
        }

        /// <summary>
        /// Retrieve internal ButtonGroupPanel element
        /// </summary>
        ArtOfTest.WebAii.Silverlight.FrameworkElement ButtonGroupPanel
        {
            // Finds the panel by type name as a string, which must match the panel's type name in
            // the tree.
            get { return Find.ByType("ButtonGroupPanel"); }
        }
    }
}
