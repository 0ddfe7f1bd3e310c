using System;
using System.ComponentModel;
using System.Reflection;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Declares the user friendly sentence of an AutomationDescriptor type: a display name and a definition
	/// whose brace-wrapped tokens ("{CompareType}") name the descriptor properties marked SentenceParam.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = false )]
	public sealed class SentenceAttribute : Attribute
	{
		public SentenceAttribute( string displayName, string definition )
			: this( displayName, definition, true )
		{
		}

		public SentenceAttribute( string displayName, string definition, bool isVisible )
		{
			DisplayName = displayName;
			Definition = definition;
			IsVisible = isVisible;
		}

		public string DisplayName { get; private set; }

		public string Definition { get; private set; }

		/// <summary>
		/// False for sentences that are not offered in the sentence lists.
		/// </summary>
		public bool IsVisible { get; private set; }
	}

	/// <summary>
	/// Marks a descriptor property as a parameter of the type's sentence.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property, AllowMultiple = false )]
	public sealed class SentenceParamAttribute : Attribute
	{
		public SentenceParamAttribute()
			: this( string.Empty )
		{
		}

		public SentenceParamAttribute( string defaultText )
			: this( defaultText, AutomationDescriptorType.None )
		{
		}

		public SentenceParamAttribute( string defaultText, AutomationDescriptorType stepTypes )
		{
			DefaultText = defaultText;
			StepTypes = stepTypes;
			IsVisible = true;
		}

		/// <summary>
		/// The text shown while the parameter has no value.
		/// </summary>
		public string DefaultText { get; set; }

		/// <summary>
		/// The step types the parameter is declared for (None: all).
		/// </summary>
		public AutomationDescriptorType StepTypes { get; private set; }

		public bool IsReadOnly { get; set; }

		public bool IsExtractedValue { get; set; }

		public bool IsVisible { get; set; }

		public bool DisableTextBoxEdit { get; set; }

		/// <summary>
		/// The name of a descriptor method that lists the values the parameter may take.
		/// </summary>
		public string StaticValueListMethod { get; set; }

		public string Template { get; set; }

		public string ParamName { get; set; }
	}

	/// <summary>
	/// One part of a sentence: static text, or the value of a descriptor property.
	/// </summary>
	public class SentenceParam : INotifyPropertyChanged
	{
		object _value;
		bool _isVisible;

		public SentenceParam( string defaultText, bool isReadOnly )
		{
			DefaultText = defaultText;
			IsReadOnly = isReadOnly;
			IsVisible = true;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string DefaultText { get; private set; }

		public bool IsReadOnly { get; set; }

		/// <summary>
		/// The descriptor property behind the parameter; null for static text.
		/// </summary>
		public PropertyInfo Property { get; set; }

		/// <summary>
		/// The converter of the descriptor property's type, which turns a value typed into the sentence into a value
		/// of that type (a NullableConverter for a nullable property).
		/// </summary>
		public TypeConverter Converter
		{
			get { return TypeDescriptor.GetConverter( Property.PropertyType ); }
		}

		/// <summary>
		/// The DataMember name the sentence definition uses when it differs from the property name.
		/// </summary>
		public string AlternatePropertyName { get; set; }

		public bool IsExtractedValue { get; set; }

		/// <summary>
		/// Descriptors show and hide parameters while the sentence is edited; each parameter's editor follows.
		/// </summary>
		public bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				_isVisible = value;
				var handler = PropertyChanged;
				if( handler != null )
					handler( this, new PropertyChangedEventArgs( "IsVisible" ) );
			}
		}

		public bool DisableTextBoxEdit { get; set; }

		public string StaticValueListMethod { get; set; }

		public bool IsSet { get; private set; }

		/// <summary>
		/// Setting a value marks the parameter set; the default text stands in while it is unset.
		/// </summary>
		public object Value
		{
			get { return IsSet ? _value : DefaultText; }
			set
			{
				_value = value;
				IsSet = value != null;
				var handler = PropertyChanged;
				if( handler != null )
					handler( this, new PropertyChangedEventArgs( "Value" ) );
			}
		}

		public override string ToString()
		{
			return Convert.ToString( Value );
		}
	}

	/// <summary>
	/// Marks the descriptor properties shown first when a step is edited.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property, AllowMultiple = true )]
	public sealed class PrimaryPropertyAttribute : Attribute
	{
		public PrimaryPropertyAttribute()
		{
		}

		public PrimaryPropertyAttribute( AutomationDescriptorType nonAllowedTypes )
		{
			NonAllowedTypes = nonAllowedTypes;
		}

		/// <summary>
		/// Step types for which the property is not primary.
		/// </summary>
		public AutomationDescriptorType NonAllowedTypes { get; set; }
	}

	/// <summary>
	/// Tells whether the steps of a descriptor type can capture an image of their target element.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = true )]
	public sealed class SupportsImageCaptureAttribute : Attribute
	{
		public SupportsImageCaptureAttribute( bool supported )
		{
			Supported = supported;
		}

		public bool Supported { get; private set; }
	}

	/// <summary>
	/// Marks a descriptor property whose value makes other properties editable or read-only, so an
	/// editor shows them again when it changes.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property, AllowMultiple = false )]
	public sealed class HasDependentPropertiesAttribute : Attribute
	{
	}
}
