/*
 * Wraps one tile of a tile list. Four of its properties are read from or written to the live
 * control through shared static automation property descriptors. Each getter fetches the current
 * value and each setter pushes a value back, so nothing is cached here. The explicit ITile members
 * forward to the public properties, so callers using the interface take the same path.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;

    public class Tile : ContentControl, ITile
    {
        /// <summary>
        /// Properties are looked up by these names. On read, IsSelected is cast to bool and
        /// DisplayIndex to int.
        /// </summary>
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        private static AutomationProperty displayIndexProperty = new AutomationProperty("DisplayIndex", typeof(int));

        private static AutomationProperty contentProperty = new AutomationProperty("Content", typeof(object));

        private static AutomationProperty groupProperty = new AutomationProperty("Group", typeof(object));

        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }

            set
            {
                this.SetProperty(isSelectedProperty, value);
            }
        }

        public int DisplayIndex
        {
            get
            {
                // RadTileList keys its Tiles dictionary by this value and drops any tile whose
                // index repeats one it has already added.
                return (int)GetProperty(displayIndexProperty);
            }

            set
            {
                // Writes the value to the live control, so a later read returns whatever the
                // control then reports.
                this.SetProperty(displayIndexProperty, value);
            }
        }

        public object Content
        {
            get
            {
                // Content and Group come back untyped, as whatever object the control reports.
                return GetProperty(contentProperty);
            }

            set
            {
                this.SetProperty(contentProperty, value);
            }
        }

        public object Group
        {
            get
            {
                return GetProperty(groupProperty);
            }

            set
            {
                this.SetProperty(groupProperty, value);
            }
        }

        #region ITile Members

        bool Xaml.ITile.IsSelected
        {
            get
            {
                return IsSelected;
            }
            set
            {
                // Forwards to the public property, so interface callers also reach the live
                // control.
                IsSelected = value;
            }
        }

        int Xaml.ITile.DisplayIndex
        {
            get
            {
                return DisplayIndex;
            }
            set
            {
                DisplayIndex = value;
            }
        }

        object Xaml.ITile.Content
        {
            get
            {
                return Content;   
            }
            set
            {
                Content = value;  
            }
        }

        object Xaml.ITile.Group
        {
            get
            {
                return Group;
            }
            set
            {
                Group = value;  
            }
        }
        #endregion
    }
}
