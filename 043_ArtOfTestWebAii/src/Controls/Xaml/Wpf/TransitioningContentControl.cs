/*
 * Wraps the layout toolkit transitioning content control, adding three typed properties to the
 * ContentControl wrapper. Each accessor passes its static descriptor to the inherited GetProperty
 * or SetProperty and casts the result to the declared type.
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
    ///  Control implementing ITransitioningContentControl
    /// </summary>
	public class TransitioningContentControl
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl 
    {
        #region AutomationProperties

        /// <summary>
        /// Two of the three descriptors are bool, so their getters throw on a null value instead of
        /// reading as false.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            IsTransitioningProperty = new AutomationProperty(
            "IsTransitioning", typeof(System.Boolean));
		/// <summary>
		/// Transition is held as a string, so the getter returns text and a null passes through the
		/// reference cast.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TransitionProperty = new AutomationProperty(
			"Transition", typeof(System.String));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			RestartTransitionOnContentChangeProperty = new AutomationProperty(
			"RestartTransitionOnContentChange", typeof(System.Boolean));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public TransitioningContentControl() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the IsTransitioning.
		/// </summary>
		public System.Boolean IsTransitioning
		{
			get
			{
				// Unboxes to bool; a null from GetProperty throws NullReferenceException.
				return (System.Boolean)GetProperty(TransitioningContentControl.IsTransitioningProperty);
			}
			set
			{
				// Writes the flag through SetProperty only. This class itself neither starts nor
				// stops any transition.
				SetProperty(TransitioningContentControl.IsTransitioningProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the Transition.
		/// </summary>
		public System.String Transition
		{
			get
			{
				return (System.String)GetProperty(TransitioningContentControl.TransitionProperty);
			}
			set
			{
				// The string goes to SetProperty as given. This class does not check it against
				// any list of transitions.
				SetProperty(TransitioningContentControl.TransitionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the RestartTransitionOnContentChange.
		/// </summary>
		public System.Boolean RestartTransitionOnContentChange
		{
			get
			{
				return (System.Boolean)GetProperty(TransitioningContentControl.RestartTransitionOnContentChangeProperty);
			}
			set
			{
				// Only the flag is written. Whether content changes restart a transition is left
				// to the control itself.
				SetProperty(TransitioningContentControl.RestartTransitionOnContentChangeProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Same layout toolkit assembly as the accordion wrappers, in the non-Primitives
            // namespace.
            return "System.Windows.Controls.TransitioningContentControl, System.Windows.Controls.Layout.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
