using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadMenu control.
    /// </summary>
    public abstract class RadMenuBase : ItemsControl, IRadMenuBase
    {
        /// <summary>
        /// Represent the XamlTmpl of the menu <see cref="ClickToOpen">ClickToOpen</see> behavior.
        /// </summary>
        private static readonly AutomationProperty clickToOpenProperty = new AutomationProperty("ClickToOpen", typeof(bool));

        /// <summary>
        /// Initializes a new instance of the <see cref="RadMenuBase" /> class.
        /// </summary>
        protected RadMenuBase()
        {    
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether [click to open].
        /// </summary>
        /// <value><c>true</c> if [click to open]; otherwise, <c>false</c>.</value>
        public bool ClickToOpen
        {
            // Read live through GetProperty; the cast assumes a non-null bool comes back.
            get
            {
                return (bool)GetProperty(clickToOpenProperty);
            }

            set
            {
                SetProperty(clickToOpenProperty, value);
            }
        }
    }
}
