using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that defines a RadPropertyGrid.
    /// </summary>
    public interface IRadPropertyGrid : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        #region Properties

        /// <summary>
        /// Gets a reference to the GroupButton radio button.
        /// </summary>
        IRadRadioButton GroupButton { get; }
        
        /// <summary>
        /// Gets a reference to the SortButton radio button.
        /// </summary>
        IRadRadioButton SortButton { get; }

        /// <summary>
        /// Gets a reference to the SearchAsYouType textbox.
        /// </summary>
        ITextBox SearchAsYouTypeTextBox { get; }

        /// <summary>
        /// Gets a reference to the description label's text block.
        /// </summary>
        ITextBlock DescriptionLabelTextBlock { get; }

        /// <summary>
        /// Gets a reference to the description content's text block.
        /// </summary>
        ITextBlock DescriptionContentTextBlock { get; }

        /// <summary>
        /// Gets a dictionary with all the fields.
        /// Key: display name.
        /// </summary>
        IDictionary<string, IPropertyGridField> Fields { get; }

        /// <summary>
        /// Gets a dictionary with the editors for each field.
        /// Key: the editor's display name. 
        /// </summary>
        IDictionary<string, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement> Editors { get; }

        /// <summary>
        /// Gets or sets the NestedProperties visibility.
        /// </summary>
        Visibility NestedPropertiesVisibility { get; set; }

        /// <summary>
        /// Gets or sets the IsGrouped property.
        /// </summary>
        bool IsGrouped { get; set; }

        /// <summary>
        /// Gets or sets the IsReadOnly property.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the IsEnabled property.
        /// </summary>
        bool IsEnabled  { get; set; }

        /// <summary>
        /// Gets or sets the EnableDeferredFiltering property.
        /// </summary>
        bool? EnableDeferredFiltering { get; set; }
        #endregion


        #region Methods
        
        /// <summary>
        /// Expands the nested properties of the defined group header.
        /// </summary>
        /// <param name="textBlockText">The textblock text of the group header to expand.</param>
        void ExpandNestedProperty(string textBlockText);

        /// <summary>
        /// Collapses the nested properties of the defined group header.
        /// </summary>
        /// <param name="textBlockText">The textblock text of the group header to collapse.</param>
        void CollapseNestedProperty(string textBlockText);
        
        /// <summary>
        /// Returns the editor type for the defined name.
        /// </summary>
        /// <param name="textBlockText">The name of the editor.</param>
        /// <returns>The editor type name.</returns>
        string FindEditorTypeName(string textBlockText);
        #endregion
    }
}
