/*
 * Wraps the pivot field list tree grid. It gathers the row headers and the group headers into two
 * lists, each built on first read from a search by XamlTag and then kept for the life of the
 * instance. UncheckAll walks every checkbox in the grid and unchecks the ones that are checked.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// XAML server side control representing a ArtOfTest.WebAii.Silverlight.UI.TreeGrid
    /// </summary>
    public class RadPivotFieldListTree : ContentControl, IRadPivotFieldListTree
    {
        #region Members

        /// <summary>
        /// Neither list is cleared anywhere in this class, so rows added after the first read are
        /// not included.
        /// </summary>
        IList<IRadPivotFieldListHeader> Headers;

        IList<IRadPivotFieldListGroupHeader> GroupHeaders;

        #endregion

        public RadPivotFieldListTree() : base()
        { 
        }

        public override string XamlTag
        {
            get { return "treegrid"; }
        }

        public IList<IRadPivotFieldListHeader> FieldListHeaders
        {
            get
            {
                if (Headers == null)
                {
                    Headers = new List<IRadPivotFieldListHeader>();

                    XamlFindExpression expression = new XamlFindExpression(
                                                new string[] { "XamlTag=treegridrowheader" });

                    foreach (var header in Find.AllByExpression(expression))
                    {
                        // The tag is checked again before the cast, so only elements whose XamlTag
                        // is exactly treegridrowheader are added.
                        if (header.XamlTag == "treegridrowheader")
                        {
                            Headers.Add(header.CastAs<RadPivotFieldListHeader>());
                        }
                    }
                }
                return Headers;
            }
        }

        public IList<IRadPivotFieldListGroupHeader> FieldListGroupHeaders
        {
            get
            {
                if (GroupHeaders == null)
                {
                    GroupHeaders = new List<IRadPivotFieldListGroupHeader>();

                    XamlFindExpression expression = new XamlFindExpression(
                                                    new string[] { "XamlTag=treegridrowgroupheader" });

                    foreach (var header in Find.AllByExpression(expression))
                    {
                        // The same exact-tag check, applied to group headers.
                        if (header.XamlTag == "treegridrowgroupheader")
                        {
                            GroupHeaders.Add(header.CastAs<RadPivotFieldListGroupHeader>());
                        }
                    }
                }
                return GroupHeaders;
            }
        }

        public void UncheckAll()
        {
            foreach (CheckBox checkBox in Find.AllByType<CheckBox>())
            {
                // Only boxes whose IsChecked equals true are changed. Unchecked boxes, and boxes
                // in any other state, are left alone.
                if (checkBox.IsChecked == true)
                {
                    checkBox.UnCheck(false);
                }
            }
        }
    }
}
