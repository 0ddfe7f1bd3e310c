/*
 * Wraps a toolkit clipping content control and adds one double-valued property, RatioVisible, to
 * the ContentControl wrapper. The value is read and written through the inherited GetProperty and
 * SetProperty. LinearClipper derives from this class, so its RatioVisible goes through this same
 * static descriptor.
 */
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.ServiceModel;
    
    using System.Xml.Serialization;
    
    
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common;

    /// <summary>
    ///  Control implementing IClipper
    /// </summary>
	public class Clipper
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl 
    {
        #region AutomationProperties

        /// <summary>
        /// Shared by Clipper and LinearClipper, because the derived class declares no descriptor of
        /// its own under this name.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            RatioVisibleProperty = new AutomationProperty(
            "RatioVisible", typeof(System.Double));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public Clipper() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the RatioVisible.
		/// </summary>
		public System.Double RatioVisible
		{
			get
			{
				// Unboxes to double. A null from GetProperty throws here instead of reading as
				// zero.
				return (System.Double)GetProperty(Clipper.RatioVisibleProperty);
			}
			set
			{
				// There is no range check, so any double, including negative values, values above
				// one or NaN, is passed to SetProperty as given.
				SetProperty(Clipper.RatioVisibleProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Points into the Input toolkit assembly, not the Layout one used by the accordion and
            // expandable content wrappers.
            return "System.Windows.Controls.Primitives.Clipper, System.Windows.Controls.Input.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
