/*
 * Wraps a corner-radius value for automation as four doubles: TopLeft, TopRight, BottomRight and
 * BottomLeft. Each accessor goes through the inherited GetProperty and SetProperty, keyed by its
 * matching static AutomationProperty descriptor, rather than a field. GetRealType names the
 * wrapped framework type as an assembly-qualified string. Because of the DataContract and
 * DataMember attributes, a DataContractSerializer reads and writes the four values through these
 * same accessors.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// CornerRadius wrapper for automation.
    /// </summary>
    [DataContract]
    public class CornerRadius : AutomationObject<CornerRadius>
    {

        #region Public CornerRadius Properties

        /// <summary>
        /// Gets/sets the TopLeft property.
        /// </summary>
        [DataMember]
        public virtual System.Double TopLeft
        {
            // The getter keeps no local copy, so every read, including one made during
            // serialization, asks the base class for the value keyed by TopLeftProperty.
            get
            {
                // If the value comes back boxed as object, the cast unboxes it, so a null or a
                // value boxed as another type, such as a boxed int, throws instead of converting.
                return (System.Double)GetProperty(TopLeftProperty);
            }
            set
            {
                SetProperty(TopLeftProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the TopRight property.
        /// </summary>
        [DataMember]
        public virtual System.Double TopRight
        {
            get
            {
                return (System.Double)GetProperty(TopRightProperty);
            }
            set
            {
                SetProperty(TopRightProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the BottomRight property.
        /// </summary>
        [DataMember]
        public virtual System.Double BottomRight
        {
            get
            {
                // This is keyed by BottomRightProperty; pairing an accessor with the wrong
                // descriptor would silently read or write another corner.
                return (System.Double)GetProperty(BottomRightProperty);
            }
            set
            {
                SetProperty(BottomRightProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the BottomLeft property.
        /// </summary>
        [DataMember]
        public virtual System.Double BottomLeft
        {
            get
            {
                return (System.Double)GetProperty(BottomLeftProperty);
            }
            set
            {
                SetProperty(BottomLeftProperty, value);
            }
        }

        #endregion


        #region Public CornerRadius Functions


        /// <summary>
        /// Gets the full name of the wrapped type.
        /// </summary>
        public override string GetRealType()
        {
            // The string gives the type, assembly, culture and public key token in the form
            // Type.GetType accepts; changing any part of it names a different type.
            return "System.Windows.CornerRadius, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }


        #endregion


        #region AutomationProperties

        /// <summary/>	
        public static AutomationProperty TopLeftProperty = new AutomationProperty("TopLeft", typeof(System.Double));
        /// <summary/>	
        public static AutomationProperty TopRightProperty = new AutomationProperty("TopRight", typeof(System.Double));
        /// <summary/>	
        public static AutomationProperty BottomRightProperty = new AutomationProperty("BottomRight", typeof(System.Double));
        /// <summary/>	
        public static AutomationProperty BottomLeftProperty = new AutomationProperty("BottomLeft", typeof(System.Double));

        #endregion

    }





}
