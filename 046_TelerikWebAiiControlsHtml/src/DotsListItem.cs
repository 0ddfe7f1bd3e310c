using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A wrapper class around the DotsListItem provided by Telerik
    /// </summary>
    /// <example>
    /// <code lang="cs">
    ///  // Get the first 'DotsListItem'
    ///     DotsListItem dotsListItem1 =new DotsListItem(imageGallery.Find.AllByXPath("//div[@class = 'rigDotList']//a")[0]);
    /// </code>
    /// </example>
    public class DotsListItem : HtmlContainerControl
    {
        #region | Fields |

        /// <summary>
        /// Locator for one dot: an anchor directly inside the rigDotList div.
        /// </summary>
        private IFindExpression expressionList;

        #endregion Fields

        #region | Constructors |

        /// <summary>
        /// Creates a new instance of the DotsListItem class.
        /// </summary>
        public DotsListItem()
        {
            InitializeDotsItemLocator();
        }

        /// <summary>
        /// Creates a new instance of the DotsListItem class.
        /// </summary>
        /// <param name="element">The element represeting the DotsListItem.</param>
        public DotsListItem(Element element)
            : base(element)
        {
            InitializeDotsItemLocator();
        }


        #endregion Constructors

        #region | Property |

        /// <summary>
        /// Returns the LocatorExpression for this particular element.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// Gets the index of the current DotsListItem.
        /// </summary>
        public int DotsIndex
        {
            get
            {
                // Dots are listed from the enclosing image gallery's dot list, so the item must be
                // inside a RadImageGallery.
                IList<HtmlAnchor> dotsList = new List<HtmlAnchor>(this.Parent<RadImageGallery>().Find.
                    ByAttributes<HtmlDiv>("class=~rigDotList").Find.AllControls<HtmlAnchor>());
                for (int i = 0; i < dotsList.Count; i++)
                {
                    // Matches by absolute tag index, which picks out one element even when dots
                    // have identical markup.
                    if (this.BaseElement.AbsoluteTagIndex == dotsList[i].BaseElement.AbsoluteTagIndex)
                    {
                        return i;
                    }
                }
                // Returns 0 when no dot matches, which looks the same as being the first dot.
                return 0;
            }
        }
        #endregion Property

        /// <summary>
        /// Assigns a BaseElement to the DotsListItem.
        /// </summary>
        /// <param name="e">The element that will be assigned.</param>
        /// <exception cref="System.Exception">If the element is not a valid DotsListItem.</exception>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Always validate the control after assigning the element
            // to a control
            this.ValidateControl();
        }

        /// <summary>Initializes the Dots locator.</summary>
        private void InitializeDotsItemLocator()
        {
            HtmlFindExpression expression = new HtmlFindExpression("class=~rigDotList", "tagname=div");
            HtmlFindExpression exp = new HtmlFindExpression("tagname=a");
            // -1 means the rigDotList div must be the immediate parent of the anchor.
            exp.AddHierarchyConstraint(new HierarchyConstraint(expression, new int[] { -1 }));
            expressionList = exp;
        }
    }
}
