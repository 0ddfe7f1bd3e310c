/*
 * Wraps the framework document Hyperlink so it can be driven through the IHyperlinkButton
 * interface. It derives from WpfTestElement rather than from a control wrapper. NavigateUri is
 * exposed read-only and TargetName read-write, both as strings stored through the inherited
 * GetProperty and SetProperty.
 */
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.ServiceModel;
    
    using System.Xml.Serialization;
    
    
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common;

    /// <summary>
    ///  Control implementing IHyperlinkButton
    /// </summary>
	public class Hyperlink
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.WpfTestElement, IHyperlinkButton
    {
        #region AutomationProperties

        /// <summary>
        /// Typed as string, not Uri, so the getter returns text exactly as GetProperty yields it,
        /// and null passes through the cast.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            NavigateUriProperty = new AutomationProperty(
            "NavigateUri", typeof(System.String));
		/// <summary>
		/// A string descriptor like NavigateUriProperty, but its property below has a setter.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TargetNameProperty = new AutomationProperty(
			"TargetName", typeof(System.String));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public Hyperlink() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets the NavigateUri.
		/// </summary>
		public System.String NavigateUri
		{
			// No setter is declared, so the link target can be read through this wrapper but not
			// changed.
			get
			{
				return (System.String)GetProperty(Hyperlink.NavigateUriProperty);
			}
		}

		/// <summary>
		/// Gets or sets the TargetName.
		/// </summary>
		public System.String TargetName
		{
			get
			{
				return (System.String)GetProperty(Hyperlink.TargetNameProperty);
			}
			// The value goes to SetProperty as given, including null or an empty string.
			set
			{
				SetProperty(Hyperlink.TargetNameProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Unlike the toolkit wrappers, this names a type in the PresentationFramework assembly
            // with a version of its own.
            return "System.Windows.Documents.Hyperlink, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
