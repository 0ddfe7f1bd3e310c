using System;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents Rating control in the web application. 
    /// </summary>
    public class RadRating : HtmlDiv
    {
        HtmlFindExpression locator;

        public RadRating()
        {
            InitializeLocator();
        }

        public RadRating(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #region BaseControl Overrides

        public override IFindExpression LocatorExpression
        {
            get
            {
                return locator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Client calls are made on the component object that $find returns for this
                // element's ID.
                return string.Format("$find('{0}')", ID);
            }
        }

        #endregion

        #region Client-side API methods

        /// <summary>
        /// Whether to use tool tips to display information when mouse cursor hovers over rating item.
        /// </summary>
        public bool EnableToolTips
        {
            get { return CallMethod<bool>("get_enableToolTips()"); }
            set
            {
                // The lowercase text gives JavaScript literals: true becomes "true" and false
                // becomes "false".
                string script = string.Format("set_enableToolTips({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// (applies if orientation is vertical) Specify if the value of the control increases from bottom-to-top if it is true
        /// </summary>
        public bool IsDirectionReversed
        {
            get { return CallMethod<bool>("get_isDirectionReversed()"); }
            set
            {
                string script = string.Format("set_isDirectionReversed({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// control rating should have
        /// </summary>
        public int ItemCount
        {
            get { return CallMethod<int>("get_itemCount()"); }
        }

        /// <summary>
        /// horizontal or vertical orientation. Default value is horizontal.
        /// </summary>
        public bool IsHorizontal
        {
            // A client orientation of 0 counts as horizontal; every other value counts as
            // vertical.
            get
            {
                if (CallMethod<int>("get_orientation()") != 0)
                {
                    return false;
                }
                return true;
            }
            set
            {
                // Writes 0 for horizontal and 1 for vertical, which mirrors the getter.
                int orientation = value ?  0 : 1;
                string script = string.Format("set_orientation({0})", orientation.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Precision of the rating control should be one of these types:
        /// Static rating (this is the default) -> Every rating item is either fully selected or left empty.
        /// Half rating -> when user moves mouse cursor over the item it is partially being highlighted
        /// Exact rating -> item is highlighted in exact percentage of mouse cursor position over it
        /// </summary>
        public RatingPrecision Precision
        {
            get
            {           
                // Client precision values map as 0 to Item, 1 to Half and 2 to Exact; an unknown
                // value is read back as Item.
                switch (CallMethod<int>("get_precision()"))
                {
                    case 0:
                        return RatingPrecision.Item;
                    case 1:
                        return RatingPrecision.Half;
                    case 2:
                        return RatingPrecision.Exact;
                    default:
                        return RatingPrecision.Item;
                }
            }
            set
            {
                // Any enum value outside the three cases is sent as 0.
                int Precsion = 0;
                switch(value)
                {
                    case RatingPrecision.Item:
                        Precsion = 0;
                        break;
                    case RatingPrecision.Half:
                        Precsion = 1;
                        break;
                    case RatingPrecision.Exact:
                        Precsion = 2;
                        break;
                }
                string script = string.Format("set_precision({0})", Precsion.ToString());
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Whether the control is view-only. Set to true to disallow changing the value
        /// </summary>
        public bool  ReadOnly
        {
            get { return CallMethod<bool>("get_readOnly()"); }
            set
            {
                string script = string.Format("set_readOnly({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// One or more items clicked
        /// </summary>
        public RatingSelectionMode SelectionMode
        {
            get
            {
                // Client selection mode values map as 0 to Single and 1 to Continuous; any other
                // value is read as Continuous.
                switch (CallMethod<int>("get_selectionMode()"))
                {
                    case 0:
                        return RatingSelectionMode.Single;
                    case 1:
                        return RatingSelectionMode.Continuous;
                    default:
                        return RatingSelectionMode.Continuous;
                }
            }
            set
            {
                int SelectionMode = 1;
                switch (value)
                {
                    case RatingSelectionMode.Single:
                        SelectionMode = 0;
                        break;
                    case RatingSelectionMode.Continuous:
                        SelectionMode = 1;
                        break;
                }
                string script = string.Format("set_selectionMode({0})", SelectionMode.ToString());
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Current selected skin
        /// </summary>
        public string Skin
        {
            get { return CallMethod<string>("get_skin()"); }
        }

        /// <summary>
        /// Currently selected value
        /// </summary>
        public decimal SelectedValue
        {
            // Parses and formats using invariant culture, so a value such as "2.5" reads the
            // same under a culture that uses a comma as the decimal separator.
            get { return decimal.Parse(CallMethod<string>("get_value()"), NumberFormatInfo.InvariantInfo); }
            set
            {
                string script = string.Format("set_value({0})", Convert.ToString(value, NumberFormatInfo.InvariantInfo));
                CallMethod<string>(script);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Select RatingItem by its index
        /// </summary>
        public void RatingSelectItemByNumber(int index)
        {
            // This sends the index as the control value, so index 3 becomes set_value(3).
            string script = string.Format("set_value({0})", Convert.ToString(index, NumberFormatInfo.InvariantInfo));
            CallMethod<string>(script);
        }

        /// <summary>
        /// Assert that the given control has correct attribute values
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            this.ValidateControl();
        }

        #region Private methods

        private void InitializeLocator()
        {
            this.locator = new HtmlFindExpression("class=~RadRating", "TagName=div");
        }
        #endregion
    }
}
