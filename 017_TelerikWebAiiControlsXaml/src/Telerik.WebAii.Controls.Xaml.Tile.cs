/*
 * Wraps one tile and maps four automation properties to members that can be read and written. Each
 * getter and setter goes through GetProperty or SetProperty with a static descriptor, and the
 * explicit ITile members forward to those public properties. RadTileList uses DisplayIndex as the
 * key for its tiles.
 */
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class Tile : ContentControl, ITile
    {
        /// <summary>
        /// Each descriptor pairs a property name with its expected type and is shared by all Tile
        /// instances.
        /// </summary>
        static AutomationProperty isSelectedProperty                = new AutomationProperty("IsSelected", typeof(bool));
        static AutomationProperty displayIndexProperty              = new AutomationProperty("DisplayIndex", typeof(int));
        static AutomationProperty contentProperty                   = new AutomationProperty("Content", typeof(object));
        static AutomationProperty groupProperty                     = new AutomationProperty("Group", typeof(object));

        #region AutomationProperties Mapping

        /// <summary>
        /// Gets or sets whether an item is selected.
        /// </summary>
        public bool IsSelected
        {
            // The unboxing cast throws if the value read back is not a bool.
            get { return (bool)GetProperty(isSelectedProperty); }
            set { this.SetProperty(isSelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the index of an item.
        /// </summary>
        public int DisplayIndex
        {
            // RadTileList keys tiles by this value, so giving two tiles the same index makes the
            // later one drop out of its Tiles.
            get { return (int)GetProperty(displayIndexProperty); }
            set { this.SetProperty(displayIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content of the Tile.
        /// </summary>
        public object Content
        {
            // Content and Group are returned as plain objects with no cast, so callers must check
            // their type.
            get { return GetProperty(contentProperty); }
            set { this.SetProperty(contentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the group of a Tile
        /// </summary>
        public object Group
        {
            get { return GetProperty(groupProperty); }
            set { this.SetProperty(groupProperty, value); }
        }

        #endregion


        #region AutomationWrappers

        bool ITile.IsSelected
        {
            // The ITile members forward both ways, so writes through the interface go through the
            // same SetProperty calls.
            get { return this.IsSelected; }
            set { this.IsSelected = value; }
        }

        int ITile.DisplayIndex
        {
            get { return this.DisplayIndex; }
            set { this.DisplayIndex = value; }
        }

        object ITile.Content
        {
            get { return this.Content; }
            set { this.Content = value; }
        }

        object ITile.Group
        {
            get { return this.Group; }
            set { this.Group = value; }
        }

        #endregion
    }
}
