/*
 * Wraps a RadSlider for automation, reading and writing its client-side object through script
 * calls. The element is found as a div whose id contains RadSliderWrapper_. AssignElement strips
 * that text to get the slider id, and ClientSideLocator turns the id into a $find lookup. Each
 * property sends a client expression through CallMethod, and the position getters try
 * pre-animation values before the regular getters. ChangeValue chooses between the single-value
 * setter and the range setters by the length of the array.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.Web.UI.Translators.RadSlider
{
    public class RadSliderHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Find rule built by InitializeLocator. Both constructors call it, so Locator is set after
        /// construction.
        /// </summary>
        private FindParam locator;
        /// <summary>
        /// Client id of the slider, set in AssignElement.
        /// </summary>
        private string sliderId;

        /// <summary>
        /// Creates a new instance of this control.
        /// </summary>
        public RadSliderHtmlControl()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Creates a new instance of this control using the supplied Element.
        /// </summary>
        /// <param name="element">The Element to attach this control to.</param> 
        public RadSliderHtmlControl(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        public override FindParam Locator
        {
            get 
            {
                return this.locator;
            }
        }

        /// <summary>
        /// For example, slider id "Slider1" gives "$find('Slider1')". This relies on AssignElement
        /// having set sliderId first.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", SliderId);
            }
        }

        public string SliderId
        {
            get { return sliderId; }
        }

        public bool IsSelectionRangeEnabled
        {
            get
            {
                string clientGet = "get_isSelectionRangeEnabled()";
                return CallMethod<bool>(clientGet);
            }

            set
            {
                // The client call receives the lowercase script literal "true" or "false".
                string clientSide = string.Format("set_isSelectionRangeEnabled({0})", value ? "true" : "false");
                CallMethod<string>(clientSide);
            }
        }

        public int CurrentValue
        {
            get 
            {
                // A pre-animation selectionStart other than -1 is returned as is. A result of -1
                // falls through to get_value(). The expression is the same one SelectionStart
                // reads first.
                int tempValue = CallMethod<int>("_getValuesBeforeAnimation().selectionStart", -1);
                if (tempValue != -1)
                {
                    return tempValue;
                }
                return CallMethod<int>("get_value()"); 
            }
            set 
            {
                // The number is inserted directly into the script call as a literal.
                string clientSide = string.Format("set_value({0})", value.ToString());
                CallMethod<string>(clientSide);
            }
        }

        public string SelectedRegionHeight
        {
            get
            {
                // Returns the inline style height of the selected region element as text, for
                // example "20px".
                string clientSide = "_selectedRegionElement.style.height";
                return CallMethod<string>(clientSide);              
            }
        }

        public string SelectedRegionWidth
        {
            get
            {
                string clientSide = "_selectedRegionElement.style.width";
                return CallMethod<string>(clientSide);                
            }
        }

        public SliderOrientation Orientation
        {
            get
            {
                string clientGet = "get_orientation()";
                // The client integer is cast to SliderOrientation without a range check, so an
                // unknown number yields an unnamed enum value.
                return (SliderOrientation)CallMethod<int>(clientGet); 
            }

            set
            {
                // Writes the enum's numeric value, which matches the getter's cast.
                string clientSet = string.Format("set_orientation({0})", (int)value);
                CallMethod<string>(clientSet); 
            }
        }

        public int SelectionStart
        {
            get 
            {
                // Uses the same -1 fallback as CurrentValue: a pre-animation start other than -1
                // wins, and otherwise get_selectionStart() is read.
                int tempValue = CallMethod<int>("_getValuesBeforeAnimation().selectionStart", -1);
                if (tempValue != -1)
                {
                    return tempValue;
                }
                return CallMethod<int>("get_selectionStart()");
            }

            set 
            {
                string clientSet = string.Format("set_selectionStart({0})", value);
                CallMethod<string>(clientSet);             
            }
        }

        public int SelectionEnd
        {
            get
            {
                // Uses the same fallback for the end: a pre-animation selectionEnd other than -1
                // wins, and otherwise get_selectionEnd() is read.
                int tempValue = CallMethod<int>("_getValuesBeforeAnimation().selectionEnd", -1);
                if (tempValue != -1)
                {
                    return tempValue;
                }
                return CallMethod<int>("get_selectionEnd()");
            }

            set
            {
                string clientSet = string.Format("set_selectionEnd({0})", value);
                CallMethod<string>(clientSet);                
            }
        }

        public string Width
        {
            get
            {
                string clientGet = "get_width()";
                return CallMethod<string>(clientGet);
            }
        }

        public string Height
        {
            get
            {
                string clientGet = "get_height()";
                return CallMethod<string>(clientGet);
            }
        }

        public bool IsDirectionReversed
        {
            get 
            {
                string clientGet = "get_isDirectionReversed()";
                return CallMethod<bool>(clientGet);
            }
        }

        /// <summary>
        /// Sets the position marker to a specified value or to the position specified
        /// in the input fields.
        /// </summary>
        /// <param name="value"></param>
        public void ChangeValue(int[] value)
        {
            // One element sets CurrentValue. Any other length uses the first two elements as start
            // and end and ignores the rest. An empty array throws IndexOutOfRangeException at
            // value[0], and a null array throws NullReferenceException.
            if (value.Length == 1)
            {
                this.CurrentValue = value[0];
            }
            else
            {
                // The start is written before the end.
                this.SelectionStart = value[0];
                this.SelectionEnd = value[1];
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // For example, "RadSliderWrapper_Slider1" becomes "Slider1". Replace removes every
                // occurrence, not only a leading one. When ValidateControl fails, sliderId keeps
                // its previous value.
                this.sliderId = e.IdAttributeValue.Replace("RadSliderWrapper_", string.Empty);
            }
        }

        private void InitializeLocator()
        {
            // Partial id match on a div, which is the same text AssignElement strips.
            this.locator = new FindParam(
                             new string[] { string.Format("id=~{0}", "RadSliderWrapper_") });

            this.locator.TagName = "div";
        }
    }
}
