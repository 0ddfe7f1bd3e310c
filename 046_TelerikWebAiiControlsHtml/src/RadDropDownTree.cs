using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A wrapper class around the RadDropDownTree provided by Telerik
    /// </summary>
    /// <example>
    /// <code lang="cs">
    /// // Get the first RadDropDownTree in the page
    /// RadDropDownTree tvRadDropDownTree = new RadDropDownTree(this.Find.ByAttributes("class=~rddtAnchor"));
    /// </code>
    /// </example>
    public class RadDropDownTree : HtmlContainerControl
    {
        #region | Fields |

        /// <summary>
        /// Locator for the dropdown tree root: a div whose class contains "RadDropDownTree
        /// RadDropDownTree".
        /// </summary>
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Toggle icon found in AssignElement; ShowDropDown and HideDropDown click it, so they need
        /// a validated element first.
        /// </summary>
        private HtmlSpan rddtIcon;

        #endregion Fields

        #region | Constructors |

        /// <summary>
        /// Creates a new instance of the RadDropDownTree class.
        /// </summary>
        /// <param name="element">The element represeting the RadDropDownTree.</param>
        public RadDropDownTree(Element element)
            : base(element)
        {
            InitializeDropDownTreeLocator();
        }

        /// <summary>
        /// Creates a new instance of the RadDropDownTree class.
        /// </summary>
        public RadDropDownTree()
        {
            InitializeDropDownTreeLocator();
        }

        #endregion Constructors

        #region | Property |

        /// <summary>
        /// Returns the LocatorExpression for this particular element.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Gets the current selected text of the RadDropDownTree.
        /// </summary>
        public string Text
        {
            get
            {
                return CallMethod<string>("get_selectedText()");
            }
        }

        /// <summary>
        /// Gets the current selected value of the RadDropDownTree.
        /// </summary>
        public string Value
        {
            get
            {
                return this.CallMethod<string>("get_selectedValue()");
            }
        }

        /// <summary>
        /// Gets or sets the default message of the RadDropDownTree.
        /// </summary>
        public string DefaultMessage
        {
            get
            {
                return this.CallMethod<string>("get_defaultMessage()");
            }
            set
            {
                // Backslashes are escaped before quotes so the backslashes added for quotes are
                // not doubled; null becomes an empty message. E.g. it's becomes it\'s inside the
                // single-quoted argument.
                string escapedValue = (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
                this.CallMethod<string>(string.Format("set_defaultMessage('{0}')", escapedValue));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadDropDownTree's DropDown is visible.
        /// </summary>
        public bool DropDownVisible
        {
            get
            {
                // Only an exact inline display value of "block" counts as visible; any other or
                // missing value reads as hidden.
                if (DropDownDiv.Styles.Get("DISPLAY") == "block")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadDropDownTree is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
        }

        /// <summary>
        /// Gets the element width from the client side representaion.
        /// </summary>
        public int ElementOffsetWidth
        {
            get
            {
                return this.CallMethod<int>("get_element().offsetWidth");
            }
        }

        /// <summary>
        /// Gets the DropDown as an HtmlDiv.
        /// </summary>
        public HtmlDiv DropDownDiv
        {
            get
            {

                // The popup is the third div ancestor of the embedded tree with ID
                // "<ID>_EmbeddedTree", looked up from the enclosing form; it fails if the control
                // is not inside a form.
                return this.Parent<HtmlForm>().Find.ById(this.ID + "_EmbeddedTree").As<RadTreeView>().Parent<HtmlDiv>().Parent<HtmlDiv>(
                    ).Parent<HtmlDiv>();
            }
        }

        #endregion Property

        /// <summary>
        /// Replaces the current BaseElement with the new one. Also updates the drop down icon element.
        /// </summary>
        /// <param name="e">The element to be used.</param>
        /// <exception cref="System.Exception">If the element is not a valid RadDropDownTree.</exception>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Always validate the control after assigning the element
            // to a control
            if (this.ValidateControl())
            {
                rddtIcon = Find.ByAttributes("class=~rddtIcon").As<HtmlSpan>();
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Checks visibility before clicking because the icon toggles; clicking an open dropdown
        /// would close it.
        /// </summary>
        public void ShowDropDown()
        {
            if (!this.DropDownVisible)
            {
                this.rddtIcon.MouseClick();
            }
        }

        /// <summary>
        /// Clicks only when open, for the same toggle reason as ShowDropDown.
        /// </summary>
        public void HideDropDown()
        {
            if (this.DropDownVisible)
            {
                this.rddtIcon.MouseClick();
            }
        }

        private void InitializeDropDownTreeLocator()
        {
            expressionList = new HtmlFindExpression("class=~RadDropDownTree RadDropDownTree", "TagName=div");
        }
    }
}
