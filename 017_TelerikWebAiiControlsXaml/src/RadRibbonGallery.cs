namespace Telerik.WebAii.Controls.Xaml
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Class to access Telerik RadRibbonGallery control.
    /// </summary>
    [SerializableAttribute]
    [DataContract]
    [XamlExternalType(Namespace = "http://schemas.telerik.com/2008/xaml/presentation", TagName = "RadRibbonGallery")]
    [KnownType(typeof(RadRibbonGallery))]
    public class RadRibbonGallery : Selector, IRadRibbonViewGallery
    {
        /// <summary>
        /// CompressedThreshold Property.
        /// </summary>
        private static AutomationProperty CompressedThresholdProperty = new AutomationProperty("CompressedThreshold", typeof(System.String));
        /// <summary>
        /// IsCompressed Property.
        /// </summary>
        private static AutomationProperty IsCompressedProperty = new AutomationProperty("IsCompressed", typeof(System.Boolean));
        /// <summary>
        /// Filled once by RadGalleryItems and then reused, so items added to or removed from the
        /// gallery after the first read are not reflected.
        /// </summary>
        private IList<IRadGalleryItem> galleryitems;

    /// <summary>
    /// Initializes a new instance of the <see cref="RadRibbonGallery"/> class.
    /// Please look at the ControlMap.xml file located at:
    /// X:\Program Files\ArtOfTest\WebAii {version}\Config\ControlMap.xml
    /// to learn all the different capabilities of this control as it defines
    /// every event, action and verification point that this control 
    /// exposes.
    /// <para>
    /// ControlMap.xml also defines what .NET SDK methods and properties
    /// are public on this control (by default only events, actions,
    /// and verification functions are public). If you like, you can
    /// change this list of exposed functions and properties. You 
    /// may also no longer use certain functions that may not make
    /// sense with this specific control.
    /// </para>
    /// </summary>
    public RadRibbonGallery()
        {
        }

    /// <summary>
    /// Gets the value of the CompressedThreshold Property.
    /// </summary>
    public string CompressedThreshold
        {
            get
            {
                // ToString is called on the raw property value, so a null value throws instead of
                // returning an empty string.
                return this.GetProperty(CompressedThresholdProperty).ToString();
            }
        }
    /// <summary>
    /// Gets the value of the IsCompressed Property.
    /// </summary>
    public bool IsCompressed
        {
            get
            {
                // The direct cast expects a boxed Boolean; any other value type makes the cast
                // throw.
                return (bool)this.GetProperty(IsCompressedProperty);
            }
        }
        /// <summary>
        /// A list of all RadRIbbonViewButtons (modern api), inside the control
        /// </summary>
        public IList<IRadRIbbonViewButton> RadRibbonButtons
        {
            get
            {
                // Searched on every read, so repeated calls return a fresh list of buttons
                // anywhere under the gallery.
                return this.Find.AllByType<IRadRIbbonViewButton>();
            }
        }
        /// <summary>
        /// A list of all RadRibbonViewDropDownButton (modern api) inside the control
        /// </summary>
        public IList<IRadRibbonViewDropDownButton> RadRibbonDropDownButtons
        {
            get
            {
                return this.Find.AllByType<IRadRibbonViewDropDownButton>();
            }
        }

        /// <summary>
        /// Get all galleryitems contained in the ribbon gallery
        /// </summary>
        public IList<IRadGalleryItem> RadGalleryItems
        {
            get
            {
                // The list is built only on the first read; later reads return the same instance
                // without searching the visual tree again.
                if (this.galleryitems == null)
                {
                    // The list is assigned before the wrap panel is searched, so if no panel is
                    // found an empty list is cached and later reads stay empty even after the
                    // panel appears.
                    this.galleryitems = new List<IRadGalleryItem>();
                    var wrappanel = this.RadWrapPanel;
                    if (wrappanel != null)
                    {
                        foreach (var fe in wrappanel.Children)
                        {
                            // The match is an exact, case-sensitive comparison against the
                            // lower-case tag, and children with any other tag are skipped.
                            if ("radgalleryitem".Equals(fe.XamlTag))
                            {
                                // Each matching child is cast to the gallery item interface, so
                                // the list holds one wrapper per item in wrap panel order.
                                this.galleryitems.Add(fe.CastAs<IRadGalleryItem>());
                            }
                        }
                    }
                }

                return this.galleryitems;
            }
        }

        private FrameworkElement RadWrapPanel
        {
            // Returns the first element found by type name, which may be null when the gallery has
            // no wrap panel in its tree.
            get { return this.Find.ByType("RadWrapPanel"); }
        }

        /// <summary>
        /// Return the scrollUP button
        /// </summary>
        public RadRibbonButton ScrollUpButton
        {
            // Looked up by element name each time it is read, so the result reflects the current
            // tree.
            get { return this.Find.ByName<RadRibbonButton>("ScrollUpButton"); }
        }

        /// <summary>
        /// Return the scrollDown button
        /// </summary>
        public RadRibbonButton ScrollDownButton
        {
            get { return this.Find.ByName<RadRibbonButton>("ScrollDownButton"); }
        }

        /// <summary>
        /// return the popup/more button
        /// </summary>
        public RadRibbonDropDownButton PopupButton
        {
            // Found by name as a drop-down button rather than a plain ribbon button, so it exposes
            // the popup and IsOpen members.
            get { return this.Find.ByName<RadRibbonDropDownButton>("PopupButton"); }
        }
    }
}
