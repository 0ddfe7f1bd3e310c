/*
 * Models a System.TimeSpan value as an automation object marked for data contract serialization.
 * Every component is a virtual property marked DataMember, whose accessors go through the
 * inherited GetProperty and SetProperty, keyed by static descriptors declared after the
 * properties. Within this namespace the simple name TimeSpan resolves to this class, which is why
 * the accessors can write TimeSpan.TicksProperty. Each component is stored on its own, and nothing
 * in this class derives Days, Hours or the Total values from Ticks.
 */
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.ServiceModel;
    
    using System.Xml.Serialization;
    
    using System.Runtime.Serialization; // DataMember
    
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;


    /// <summary>
    /// Model version of System.TimeSpan
    /// </summary>
    [DataContract]
    public class TimeSpan
        : ArtOfTest.WebAii.Silverlight.AutomationObject<TimeSpan>
    {
        #region Properties

		/// <summary>
		/// Gets or sets TimeSpan.Ticks.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Int64 Ticks
		{
			get
			{
				// Unboxes to long. A null from GetProperty throws rather than reading as zero
				// ticks.
				return (System.Int64)GetProperty(TimeSpan.TicksProperty);
			}
			set
			{
				// Setting Ticks does not change the other ten properties. For example, writing
				// 36000000000 ticks, which is one hour, leaves Hours and TotalHours to be set
				// separately.
				SetProperty(TimeSpan.TicksProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.Days.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Int32 Days
		{
			get
			{
				// The int components and the double totals are read from independent descriptors,
				// so they can disagree if only some were set.
				return (System.Int32)GetProperty(TimeSpan.DaysProperty);
			}
			set
			{
				SetProperty(TimeSpan.DaysProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.Hours.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Int32 Hours
		{
			get
			{
				return (System.Int32)GetProperty(TimeSpan.HoursProperty);
			}
			set
			{
				SetProperty(TimeSpan.HoursProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.Milliseconds.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Int32 Milliseconds
		{
			get
			{
				return (System.Int32)GetProperty(TimeSpan.MillisecondsProperty);
			}
			set
			{
				SetProperty(TimeSpan.MillisecondsProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.Minutes.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Int32 Minutes
		{
			get
			{
				return (System.Int32)GetProperty(TimeSpan.MinutesProperty);
			}
			set
			{
				SetProperty(TimeSpan.MinutesProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.Seconds.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Int32 Seconds
		{
			get
			{
				return (System.Int32)GetProperty(TimeSpan.SecondsProperty);
			}
			set
			{
				SetProperty(TimeSpan.SecondsProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.TotalDays.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Double TotalDays
		{
			get
			{
				// Total values are doubles holding the whole span in one unit, while Days to
				// Seconds are ints holding one component each. In System.TimeSpan terms, 90
				// minutes is Hours 1 and Minutes 30, but TotalHours 1.5.
				return (System.Double)GetProperty(TimeSpan.TotalDaysProperty);
			}
			set
			{
				SetProperty(TimeSpan.TotalDaysProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.TotalHours.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Double TotalHours
		{
			get
			{
				return (System.Double)GetProperty(TimeSpan.TotalHoursProperty);
			}
			set
			{
				SetProperty(TimeSpan.TotalHoursProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.TotalMilliseconds.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Double TotalMilliseconds
		{
			get
			{
				return (System.Double)GetProperty(TimeSpan.TotalMillisecondsProperty);
			}
			set
			{
				SetProperty(TimeSpan.TotalMillisecondsProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.TotalMinutes.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Double TotalMinutes
		{
			get
			{
				return (System.Double)GetProperty(TimeSpan.TotalMinutesProperty);
			}
			set
			{
				SetProperty(TimeSpan.TotalMinutesProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets TimeSpan.TotalSeconds.
		/// </summary>
		[DataMemberAttribute]
		public virtual System.Double TotalSeconds
		{
			get
			{
				// Like every getter here, this unboxes a value type, so a null result throws.
				return (System.Double)GetProperty(TimeSpan.TotalSecondsProperty);
			}
			set
			{
				SetProperty(TimeSpan.TotalSecondsProperty, value);
			}
		}

        #endregion // Properties


        #region AutomationProperties

        /// <summary>
        /// Static field initializers run before any instance is used. Declaring the descriptors
        /// after the properties that reference them therefore causes no ordering problem.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            TicksProperty = new AutomationProperty(
            "Ticks", typeof(System.Int64));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			DaysProperty = new AutomationProperty(
			"Days", typeof(System.Int32));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			HoursProperty = new AutomationProperty(
			"Hours", typeof(System.Int32));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			MillisecondsProperty = new AutomationProperty(
			"Milliseconds", typeof(System.Int32));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			MinutesProperty = new AutomationProperty(
			"Minutes", typeof(System.Int32));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SecondsProperty = new AutomationProperty(
			"Seconds", typeof(System.Int32));
		/// <summary>
		/// The Total descriptors are typed double, while the component descriptors above are int
		/// or, for Ticks, long. Each getter casts to the same type as its descriptor.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TotalDaysProperty = new AutomationProperty(
			"TotalDays", typeof(System.Double));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TotalHoursProperty = new AutomationProperty(
			"TotalHours", typeof(System.Double));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TotalMillisecondsProperty = new AutomationProperty(
			"TotalMilliseconds", typeof(System.Double));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TotalMinutesProperty = new AutomationProperty(
			"TotalMinutes", typeof(System.Double));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TotalSecondsProperty = new AutomationProperty(
			"TotalSeconds", typeof(System.Double));
        #endregion // AutomationProperties


        #region Serialized Type

        /// <summary>        
		/// Returns the type this wrapper object maps to in the browser.
        /// </summary>
        public override string GetRealType()
        {
            // Names System.TimeSpan in mscorlib, with a version and public key token of its own,
            // rather than a toolkit assembly.
            return "System.TimeSpan, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
        }

        #endregion // Serialized Type
	}
}
