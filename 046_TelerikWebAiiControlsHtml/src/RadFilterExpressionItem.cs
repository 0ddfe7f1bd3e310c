using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents an item that could be found within a <see cref="RadFilter">RadFilter</see> control.
    /// </summary>
    public class RadFilterExpressionItem : RadFilterItem
    {
        HtmlAnchor expressionLink;
        HtmlAnchor fieldLink;
        string field;
        string expression;

        /// <summary>
        /// Gets the field value.
        /// </summary>
        public string Field
        {
            get
            {
                try
                {
                    // The value is read again on every access; if the lookup throws
                    // NullReferenceException, the value from the last successful read is returned,
                    // or null.
                    this.field = Find.ByAttributes<HtmlAnchor>("class=rfField").InnerText;
                }
                catch(NullReferenceException)
                {
                    
                }
                return this.field;
            }
        }

        /// <summary>
        /// Gets the expression value.
        /// </summary>
        public string Expression
        {
            get
            {
                try
                {
                    // Same as Field: a failed lookup keeps the earlier value instead of throwing.
                    expression = Find.ByAttributes<HtmlAnchor>("class=rfExp").InnerText;
                }
                catch(NullReferenceException)
                {
                    
                }
                return expression;
            }
        }

        /// <summary>
        /// Gets the expression link.
        /// </summary>
        public HtmlAnchor ExpressionLink
        {
            get
            {
                if (expressionLink == null)
                {
                    // The anchor is cached after the first lookup, so if the page re-renders,
                    // later clicks go to the element found first.
                    expressionLink = Find.ByAttributes<HtmlAnchor>("class=rfExp");
                }
                return expressionLink;
            }
        }

        /// <summary>
        /// Gets the field link.
        /// </summary>
        public HtmlAnchor FieldLink
        {
            get
            {
                if (fieldLink == null)
                {
                    // This is cached once, just like ExpressionLink.
                    fieldLink = Find.ByAttributes<HtmlAnchor>("class=rfField");
                }
                return fieldLink;
            }
        }

        /// <summary>
        /// Opens the expression menu.
        /// </summary>
        public void OpenExpressionMenu()
        {
            ExpressionLink.Click();
        }

        /// <summary>
        /// Opens the expressions menu.
        /// </summary>
        public void OpenExpressionsMenu()
        {
            ExpressionLink.Click();
        }

        /// <summary>
        /// Opens the field menu.
        /// </summary>
        public void OpenFieldMenu()
        {
            FieldLink.Click();
        }
    }
}
