/*
 * Wraps one item of an autocomplete box for UI automation, so a test can read the item's displayed
 * text and remove the item. Both members find named parts of the item's template through
 * XamlControlHelper. Text reads through ContentPresenterElement, and DeleteItem clicks the remove
 * button the way a user would.
 */
using System;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents an AutoCompleteBoxItem.
    /// </summary>
    /// <inheritdocs />
    public class RadAutoCompleteBoxItem : Control, IRadAutoCompleteBoxItem
    {
        /// <summary>
        /// Initializes a new instance of the RadAutoCompleteBoxItem class.
        /// </summary>
        public RadAutoCompleteBoxItem()
        {
        }

        /// <summary>
        /// Gets the ContentPresenter that displays this AutoCompleteBoxItem's content.
        /// </summary>
        /// <value>ContentPresenter that displays this AutoCompleteBoxItem's content.</value>
        public ContentPresenter ContentPresenterElement
        {
            get
            {
                // Looks up the template part named "contentPresenter" under this item; a null
                // result after the cast means the part is absent.
                var contentPresenter = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "contentPresenter").CastAs<ContentPresenter>();
                if (contentPresenter != null)
                {
                    return contentPresenter;
                }

                throw new ArgumentException("The AutoCompleteBoxItem's ContentPresenter({0}) was not found", "contentPresenter");
            }
        }

        /// <inheritdocs />
        public override string Text
        {
            get
            {
                // ContentPresenterElement throws an ArgumentException when the part is absent, so
                // that case surfaces here as an exception.
                var element = this.ContentPresenterElement;

                if (element == null)
                {
                    return string.Empty;
                }

                return element.TextBlockContent;
            }
        }

        /// <summary>
        /// Deletes this RadAutoCompleteBoxItem.
        /// </summary>
        public void DeleteItem()
        {
            // Finds the part named "RemoveItemButton" as a RadButton so it can be clicked through
            // its User interface.
            var removeButton = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "RemoveItemButton").CastAs<RadButton>();
            if (removeButton != null)
            {
                removeButton.User.Click();
                // Returning right after the click means the throw below is reached only when the
                // button is missing.
                return;
            }

            throw new ArgumentException("AutoCompleteBoxItem's RemoveItemButton({0}) was not found", "RemoveItemButton");
        }
    }
}
