/*
 * Exposes the manipulation pane's alignment and action buttons by position. All RadRadioButtons
 * under the pane are collected once and cached, and each named property takes a fixed index from
 * that list: 0 to 3 for horizontal left, center, right and stretch, and 4 to 7 for vertical top,
 * center, bottom and stretch. The two RadPathButtons are looked up anew on every access.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlManipulationPane : Control
    {
        /// <summary>
        /// Null until RadioButtons is first read; after that the same list is reused and never
        /// cleared in this class.
        /// </summary>
        private IList<RadRadioButton> buttons;

        /// <summary>
        /// The index-based properties below depend on Find.AllByType returning the buttons in this
        /// fixed order; with fewer than eight buttons, the higher indices fail.
        /// </summary>
        public IList<RadRadioButton> RadioButtons
        {
            get
            {
                if (this.buttons == null)
                {
                    buttons = Find.AllByType<RadRadioButton>();
                }

                return this.buttons;
            }
        }

        public RadRadioButton HorizontalLeftButton
        {
            get
            {
                return this.RadioButtons[0];
            }
        }

        public RadRadioButton HorizontalCenterButton
        {
            get
            {
                return this.RadioButtons[1];
            }
        }

        public RadRadioButton HorizontalRightButton
        {
            get
            {
                return this.RadioButtons[2];
            }
        }

        public RadRadioButton HorizontalStretchButton
        {
            get
            {
                return this.RadioButtons[3];
            }
        }

        public RadRadioButton VerticalTopButton
        {
            get
            {
                return this.RadioButtons[4];
            }
        }

        public RadRadioButton VerticalCenterButton
        {
            get
            {
                return this.RadioButtons[5];
            }
        }

        public RadRadioButton VerticalBottomButton
        {
            get
            {
                return this.RadioButtons[6];
            }
        }

        public RadRadioButton VerticalStretchButton
        {
            get
            {
                return this.RadioButtons[7];
            }
        }

        /// <summary>
        /// Takes index 0 of a fresh search; DeleteButton below takes index 1 of the same kind of
        /// search.
        /// </summary>
        public RadPathButton SelectParentButton
        {
            get
            {
                return Find.AllByType<RadPathButton>()[0];
            }
        }

        public RadPathButton DeleteButton
        {
            get
            {
                return Find.AllByType<RadPathButton>()[1];
            }
        }
    }
}
