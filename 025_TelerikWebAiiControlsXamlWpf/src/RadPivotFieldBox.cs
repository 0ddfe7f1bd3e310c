/*
 * Wraps a pivot field box in the WPF automation tree and gathers the field box items inside it.
 * The item list is built on the first read of FieldBoxItems, by searching for elements tagged
 * fieldboxitem, and the same list is returned on every later read of this wrapper.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadPivotFieldBox : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadPivotFieldBox
    {
        /// <summary>
        /// Null until FieldBoxItems is first read; after that it holds the same list on every call.
        /// </summary>
        IList<IRadPivotFieldBoxItem> items;

        public RadPivotFieldBox()
            : base()
        {
        }

        public override string XamlTag
        {
            get
            {
                return "fieldbox";
            }
        }

        public IList<IRadPivotFieldBoxItem> FieldBoxItems
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new List<IRadPivotFieldBoxItem>();
                    FrameworkElement element;

                    var foundItems = Find.AllByExpression(
                        new XamlFindExpression("XamlTag=fieldboxitem")
                        );

                    foreach (FrameworkElement f in foundItems)
                    {
                        element = f;

                        // Repeats the tag test from the search expression before the cast, so only
                        // elements whose XamlTag is exactly fieldboxitem are added.
                        if (element.XamlTag == "fieldboxitem")
                        {
                            this.items.Add(element.CastAs<RadPivotFieldBoxItem>());
                        }

                    }
                }
                return this.items;
            }

        }
    }
}
