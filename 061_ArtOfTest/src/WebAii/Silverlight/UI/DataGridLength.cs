/*
 * Wraps a DataGrid column length for automation, exposing the desired and display sizes, the
 * numeric Value, the UnitType and five boolean flags. The class stores nothing itself. Every
 * getter asks the inherited GetProperty for the value keyed by a static AutomationProperty
 * descriptor and casts it, and every setter hands the value and descriptor to SetProperty.
 * Serializing through the DataContract attributes runs through these accessors, and GetRealType
 * supplies the assembly-qualified name of the wrapped type.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// DataGridLength wrapper for automation.
    /// </summary>
    [DataContract]
    public class DataGridLength : AutomationObject<DataGridLength>
    {

        #region Public DataGridLength Properties

        /// <summary>
        /// Gets/sets the DesiredValue property.
        /// </summary>
        [DataMember]
        public virtual System.Double DesiredValue
        {
            // This reads through DesiredValueProperty; because the property is virtual, a derived
            // wrapper can replace the lookup.
            get
            {
                // This unboxes to double, so a null result or a value boxed as another type, such
                // as a boxed float, throws rather than converting.
                return (System.Double)GetProperty(DesiredValueProperty);
            }
            set
            {
                SetProperty(DesiredValueProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the DisplayValue property.
        /// </summary>
        [DataMember]
        public virtual System.Double DisplayValue
        {
            get
            {
                // DisplayValue is keyed by its own descriptor, separate from DesiredValueProperty,
                // so the two doubles are read and written independently.
                return (System.Double)GetProperty(DisplayValueProperty);
            }
            set
            {
                SetProperty(DisplayValueProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the IsAbsolute property.
        /// </summary>
        [DataMember]
        public virtual System.Boolean IsAbsolute
        {
            get
            {
                // The boolean flags unbox the same way; a null result throws rather than reading
                // as false.
                return (System.Boolean)GetProperty(IsAbsoluteProperty);
            }
            set
            {
                SetProperty(IsAbsoluteProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the IsAuto property.
        /// </summary>
        [DataMember]
        public virtual System.Boolean IsAuto
        {
            get
            {
                return (System.Boolean)GetProperty(IsAutoProperty);
            }
            set
            {
                SetProperty(IsAutoProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the IsSizeToCells property.
        /// </summary>
        [DataMember]
        public virtual System.Boolean IsSizeToCells
        {
            get
            {
                return (System.Boolean)GetProperty(IsSizeToCellsProperty);
            }
            set
            {
                SetProperty(IsSizeToCellsProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the IsSizeToHeader property.
        /// </summary>
        [DataMember]
        public virtual System.Boolean IsSizeToHeader
        {
            get
            {
                return (System.Boolean)GetProperty(IsSizeToHeaderProperty);
            }
            set
            {
                SetProperty(IsSizeToHeaderProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the IsStar property.
        /// </summary>
        [DataMember]
        public virtual System.Boolean IsStar
        {
            get
            {
                // Nothing in this class keeps IsStar in step with UnitType; each has its own
                // descriptor and accessor.
                return (System.Boolean)GetProperty(IsStarProperty);
            }
            set
            {
                SetProperty(IsStarProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the UnitType property.
        /// </summary>
        [DataMember]
        public virtual ArtOfTest.WebAii.Silverlight.UI.DataGridLengthUnitType UnitType
        {
            get
            {
                // Unboxing to the enum also accepts a boxed int, since DataGridLengthUnitType has
                // int as its underlying type, so a value received as 4 yields Star (Auto 0, Pixel
                // 1, SizeToCells 2, SizeToHeader 3, Star 4); a boxed long or a string throws.
                return (ArtOfTest.WebAii.Silverlight.UI.DataGridLengthUnitType)GetProperty(UnitTypeProperty);
            }
            set
            {
                // The enum is boxed and passed on as is, and nothing here limits it to the five
                // declared members, so a value such as (DataGridLengthUnitType)7 goes through
                // unchanged.
                SetProperty(UnitTypeProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the Value property.
        /// </summary>
        [DataMember]
        public virtual System.Double Value
        {
            get
            {
                // Value has its own descriptor, and this class does not compute it from
                // DesiredValue or DisplayValue.
                return (System.Double)GetProperty(ValueProperty);
            }
            set
            {
                SetProperty(ValueProperty, value);
            }
        }

        #endregion


        #region Public DataGridLength Functions


        /// <summary>
        /// Gets the full name of the wrapped type.
        /// </summary>
        public override string GetRealType()
        {
            // The assembly-qualified name gives the type, assembly, culture and public key token;
            // the assembly differs from the one named for CornerRadius, so these strings cannot be
            // swapped between wrappers.
            return "System.Windows.Controls.DataGridLength, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }


        #endregion


        #region AutomationProperties

        /// <summary/>	
        public static AutomationProperty DesiredValueProperty = new AutomationProperty("DesiredValue", typeof(System.Double));
        /// <summary/>	
        public static AutomationProperty DisplayValueProperty = new AutomationProperty("DisplayValue", typeof(System.Double));
        /// <summary/>	
        public static AutomationProperty IsAbsoluteProperty = new AutomationProperty("IsAbsolute", typeof(System.Boolean));
        /// <summary/>	
        public static AutomationProperty IsAutoProperty = new AutomationProperty("IsAuto", typeof(System.Boolean));
        /// <summary/>	
        public static AutomationProperty IsSizeToCellsProperty = new AutomationProperty("IsSizeToCells", typeof(System.Boolean));
        /// <summary/>	
        public static AutomationProperty IsSizeToHeaderProperty = new AutomationProperty("IsSizeToHeader", typeof(System.Boolean));
        /// <summary/>	
        public static AutomationProperty IsStarProperty = new AutomationProperty("IsStar", typeof(System.Boolean));
        /// <summary/>	
        public static AutomationProperty UnitTypeProperty = new AutomationProperty("UnitType", typeof(ArtOfTest.WebAii.Silverlight.UI.DataGridLengthUnitType));
        /// <summary/>	
        public static AutomationProperty ValueProperty = new AutomationProperty("Value", typeof(System.Double));

        #endregion

    }





}
