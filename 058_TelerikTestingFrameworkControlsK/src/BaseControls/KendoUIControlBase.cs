using System;
using Telerik.TestingFramework.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.TestingFramework.Controls.KendoUI.BaseControls
{
    /// <summary>
    /// Base for Kendo UI wrappers; each subclass supplies the find expression that locates its
    /// control on the page.
    /// </summary>
    public abstract class KendoUIControlBase : HtmlControl
    {
        #region Fields

        /// <summary>
        /// A list of conditions to match on the DOM when locating the 
        /// control.
        /// </summary>
        protected HtmlFindExpression matchExpression;

        #endregion

        #region Constructors

        public KendoUIControlBase()
            : base()
        {
        }

        /// <summary>
        /// Wrapps an existing <see cref="Element"/> instance 
        /// and constructs a new instance of an Kendo UI control type.
        /// </summary>        
        /// <param name="element"> An instance of <see cref="Element" />
        /// </param>        
        public KendoUIControlBase(Element element)
            : base(element)
        {
        }

        #endregion 

        #region Properties

        #region LocatorExpression

        /// <summary>
        /// Gets the match expression that finds this instance of the control type inside the page.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                // The expression is built lazily on first read, so a subclass's
                // InitializeMatchExpression must leave matchExpression non-null or this getter
                // returns null.
                if (this.matchExpression == null)
                {
                    InitializeMatchExpression();
                }
                return this.matchExpression;
            }
        }

        #endregion

        #endregion

        #region Abstract Methods
        /// <summary>
        /// Initializes the find match expression for match on the page.
        /// </summary>
        protected abstract void InitializeMatchExpression();
        #endregion

        #region Helper methods

        /// <summary>
        /// Gets control asserts for current control.
        /// Asserts are used to check control states, for example an assert 
        /// could check if the control is visible?, and if it is not can 
        /// perform tolerance and waiting.  
        /// </summary>
        public KendoControlAssert ControlAssert()
        {
            // A new assert object is created on every call and bound to this control.
            return new KendoControlAssert(this);
        }

        /// <summary>
        /// The version must be stored before the expression is rebuilt, because the rebuilt
        /// expression may depend on which class names that version uses.
        /// </summary>
        protected override void SetTelerikComponentsVersion(TelerikComponentsVersion? newTelerikComponentsVersion)
        {
            // now set the Version
            base.SetTelerikComponentsVersion(newTelerikComponentsVersion);

            // Rebuilding here keeps LocatorExpression matching the newly set version instead of an
            // expression cached for the old one.
            InitializeMatchExpression();
        }

        #endregion
    }
}
