using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel.Elements;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Encapsulates programmatic details of an AutomationDescriptor object.
	/// <para>This class is used by the Test Studio Research to create user friendly sentences for all
	///       the AutomationDescriptor of a particular step.</para>
	/// </summary>
	public sealed class Sentence
	{
	    #region Static

	    /// <summary>
	    /// Matches a brace-wrapped token of letters, digits and underscores, e.g. "{Name}" in
	    /// "Click {Name} now". Anything else in braces stays static text.
	    /// </summary>
	    static readonly Regex PARAM_REG_EX;

	    static Sentence()
	    {
			PARAM_REG_EX = new Regex( @"{[A-Za-z0-9_]+}", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase );
	    }

		/// <summary>
		/// Create a Sentence from the type info passed in.
		/// </summary>
		public static Sentence CreateNew( AutomationDescriptor descriptor, bool throwOnError, bool isExecutionContext )
		{
			// Only attributes declared directly on the concrete descriptor type are read;
			// inherited ones are ignored because the inherit flag is false.
			var attrs = descriptor.GetType().GetCustomAttributes( typeof( SentenceAttribute ), false );
			if( attrs.Length == 0 )
			{
				if( throwOnError )
					throw new ArgumentException( String.Format(
						"AutomationDescriptor of type '{0}' does not define a Sentence attribute. Can't build a sentence from it.",
						descriptor.GetType().ToString() ) );
				else
					return null;
			}

			// When a type carries several SentenceAttributes, only the first one returned by
			// reflection is used here; GetSentenceDefinitions returns all of them.
			var sentenceAttr = attrs.First() as SentenceAttribute;
			var sentence = new Sentence( sentenceAttr.DisplayName, sentenceAttr.Definition );
			// AssignDescriptor parses the definition and binds the properties, so DisplayName and
			// the definition must already be set by the constructor.
			sentence.AssignDescriptor( descriptor );
			sentence.IsExecutionContext = isExecutionContext;

			return sentence;
		}

		/// <summary>
		/// Get the SentenceAttribute for the specified type. This may return multiple Sentences if multiple sentence attributes are found in the type.
		/// </summary>
		public static SentenceAttribute[] GetSentenceDefinitions(Type type)
		{
			// Non-inherited lookup, so a type with no own attributes yields an empty array rather
			// than null.
			var attrs = type.GetCustomAttributes(typeof(SentenceAttribute), false);
			var defs = new List<SentenceAttribute>();

			if (attrs != null && attrs.Length > 0)
			{
				foreach (SentenceAttribute a in attrs)
					defs.Add(a);

			}

			return defs.ToArray();

		}

	    #endregion

	    #region Fields

	    readonly string _definition;
	    IExtendedParamEditorInfo _extendedInfo;

	    #endregion Fields

		#region Constructors

		/// <summary>
		/// Params is created empty here and is filled only when a descriptor is assigned; parsing
		/// happens inside AssignDescriptor.
		/// </summary>
		internal Sentence( string displayName, string definition )
		{
			DisplayName = displayName;
			_definition = definition;
		    Params = new Dictionary<string, SentenceParam>();
		    ExtendedEditParamInfo = new DescriptorValueStore();
		}

		/// <summary>
		/// The clone re-parses the definition against a cloned descriptor, so its SentenceParam
		/// objects are new and edits to them do not touch the source sentence.
		/// </summary>
		internal Sentence( Sentence sentenceToClone )
			: this( sentenceToClone.DisplayName, sentenceToClone._definition )
		{
			if( sentenceToClone.Descriptor != null )
				AssignDescriptor( sentenceToClone.Descriptor.Clone() );

		    // Replaces the empty store made by the chained constructor with one built from the
		    // source's extended info.
		    ExtendedEditParamInfo = new DescriptorValueStore( sentenceToClone.ExtendedEditParamInfo );
		    IsExecutionContext = sentenceToClone.IsExecutionContext;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Clone the sentence.
		/// </summary>
		public Sentence Clone()
		{
			return new Sentence( this );
		}

		/// <summary>
		/// Assign a live AutomationDescriptor object to this sentence.
		/// This method must be called prior to using PopulateParamValues().
		/// </summary>
		public void AssignDescriptor( AutomationDescriptor descriptor )
		{
			if( descriptor == null )
				throw new ArgumentNullException( "Descriptor passed in is null" );

			// Take the definition for the sentence, parse it
			// and build the sentence based on the params in it.
			// we will build sentenceParam classes for every param
			// that we find in the sentence, but the order is currently
			// based on the selected descriptor. This is generally the
			// first descriptor in the list.
			// Then, if we find a property in the descriptor that matches
			// the name passed by Tag, we then update the IsSet and CanBeEdited
			// properties to be consistent with those values in the find tag.
			// This is useful for us so that we can have a tag that matches
			// against two different properties, such as innerText and id for
			// example.
			ParseDefinition();

			// Declared properties of the concrete type come first, then all instance properties of
			// the direct base type. A property declared on the concrete type can therefore be seen
			// twice, and the later entry wins in AssignParam.
			var list = new List<PropertyInfo>();
			list.AddRange( descriptor.GetType().GetProperties( BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance ) );
			if( descriptor.GetType().BaseType != null )
				list.AddRange( descriptor.GetType().BaseType.GetProperties( BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public ) );

			foreach( var pi in list )
			{
				var attrs = pi.GetCustomAttributes( typeof( SentenceParamAttribute ), false );
				// Properties with no SentenceParamAttribute, or with more than one, are not bound
				// to the sentence.
				if( attrs.Length != 1 )
					continue;

				var attr = attrs.First() as SentenceParamAttribute;

				var p = new SentenceParam( attr.DefaultText, attr.IsReadOnly );
				p.Property = pi;
				p.IsExtractedValue = attr.IsExtractedValue;
				p.IsVisible = attr.IsVisible;
				p.StaticValueListMethod = attr.StaticValueListMethod;
				p.DisableTextBoxEdit = attr.DisableTextBoxEdit;
			    
				AssignParam( p, pi );

				// Value changes are forwarded to the descriptor's extended editor through
				// param_PropertyChanged. Params that match no definition token are still
				// subscribed but never stored.
				p.PropertyChanged += param_PropertyChanged;
			}

		    // Descriptor is set only after the params are bound, so an exception during binding
		    // leaves the previous descriptor in place.
		    Descriptor = descriptor;

			//IExtendedParamEditorInfo doesn't support ObservableCollection<String> need to reinit.
			InitializeExtendedInfo();
		}

		/// <summary>
		/// Populate the parameter values from the assigned AutomationDescriptor object.
		/// <para>This will populate all the parameters that match with the already parsed sentence.</para>
		/// </summary>
		public void PopulateParamValues()
		{
		    PopulateParamValues(null, true);
		}

        /// <summary>
        /// Call this method for this sentence to perform and setup operations that need to be done immediatly after the sentence is loaded
        /// </summary>
        public void OnLoad()
        {
            if (_extendedInfo != null)
            {
                _extendedInfo.OnSentenceLoad(this);
            }
        }

		/// <summary>
		/// Generate a list of preview sentences from the values that the descriptor provides for its target.
		/// <para>Returns an empty list if the descriptor does not implement ISentenceListPreview.</para>
		/// </summary>
		public Sentence[] GeneratePreviewList()
		{
			var previews = new List<Sentence>();
			// Descriptors that do not implement ISentenceListPreview get an empty array.
			if( typeof( ISentenceListPreview ).IsAssignableFrom( Descriptor.GetType() ) )
			{
				var listPreview = Descriptor as ISentenceListPreview;
				var previewValues = new DescriptorValueStoreCollection();
				try
				{
					// A failure while generating values is only traced; whatever values were added
					// before the exception are still turned into previews.
					listPreview.GeneratePreviewValuesForTarget( previewValues );
				}
				catch( Exception ex )
				{
					Trace.WriteLine( ex.ToString() );
				}

				foreach( DescriptorValueStore values in previewValues )
				{
					// Each preview works on its own cloned descriptor, so persisting preview
					// values never changes this sentence's descriptor.
					var preview = Clone();
					// Values missing from the store keep the clone's copied values instead of
					// being re-read from the descriptor.
					preview.PopulateParamValues( values, false );
					preview.PersistToDescriptor();
					preview.PopulateExtendEditInfo();
					previews.Add( preview );
				}
			}

			return previews.ToArray();
		}

		/// <summary>
		/// Populate an instance of a descriptor with parameter values from the assigned AutomationDescriptor object.
		/// <para>This will populate all the parameters that match with the already parsed sentence.</para>
		/// </summary>
		public void PopulateParamValues( DescriptorValueStore valuesStore, bool populateMissingValuesFromDescriptor)
		{
			if( Descriptor == null )
				throw new ArgumentNullException( "Sentence must have a descriptor assigned to it before calling PopulateParamValues. Make sure you have called AssignDescriptor prior to this call!" );

			foreach( var sp in Params.Values )
			{
				// make sure we don't populate the parameters that are using the property name
				// since that is a duplicate copy of the param.
				// Why? Because persisting the string sentenceParam first, persists any parameters set to the property value OVERRIDING the edited values.
				if( sp.Property == null )
					continue;

				// Determine the value based on the values we are trying to populate from overriding the descriptor's values.
				if( valuesStore != null && valuesStore.ContainsProperty( sp.Property.Name ) )
					sp.Value = valuesStore[ sp.Property.Name ];
				else if( populateMissingValuesFromDescriptor )
					sp.Value = sp.Property.GetValue( Descriptor, null );
			}
		}

		/// <summary>
		/// Persist the parameter values to the AutomationDescriptor object.
		/// <para>If the AutomationDescriptor was not assigned, an exception is thrown.</para>
		/// </summary>
		public void PersistToDescriptor()
		{
			PersistToDescriptor( Descriptor );
		}

		/// <summary>
		/// Populate the extended editor info for the sentence. Note, a descriptor must be assigned since the information retrieved is based on
		/// the actual implementation of the descriptor.
		/// </summary>
		public void PopulateExtendEditInfo()
		{
			if (Descriptor == null)
				throw new ArgumentNullException("Sentence must have a descriptor assigned to it before calling PopulateExtendEditInfo. Make sure you have called AssignDescriptor prior to this call!");

		    // A descriptor with no targets has no live values, so the existing extended info is
		    // left untouched.
		    if( !HasLiveDescriptor )
		        return;

			if ( _extendedInfo == null )
				return;

			// Cleared before refilling so that keys from an earlier call do not linger.
			ExtendedEditParamInfo.Clear();
			_extendedInfo.GetExtendedEditorInfo(ExtendedEditParamInfo);

		}

		/// <summary>
		/// If this sentence contains a VerificationDescriptor, then it will execute the verification
		/// to validate if there are any verification errors.
		/// </summary>
		public string PerformVerificationValidation()
		{
			try
			{
				// Determine if we should not execute this call.
				if( !HasLiveDescriptor )
					return "Descriptor does not have live values to validate against.";

				if( Descriptor == null )
					return "Descriptor is null. Can't validate";

				// Make sure descriptor is a valid verification type
				if( !( Descriptor is VerificationDescriptor ) )
					return "Descriptor is not a 'VerificationDescriptor'. Can't validate.";

				// Check for a supported project/target Host type.
				if( Descriptor.Targets[ Descriptor.PrimaryTargetKey ].Host is WebAii.Core.Browser
					&& !( ( WebAii.Core.Browser ) Descriptor.Targets[ Descriptor.PrimaryTargetKey ].Host ).IsConnected )
				{
					// We won't treat this as an error, but as a notification that we cant validate.
					// There are old tc files that used to fail this test when validating the XPATH
					// editing is used to specify verification. As a result this check should only cause
					// a validation failure when there is an actual error found.
					return string.Empty;
				}
				
				// Clone the dsecriptor so that we can set its Owner to this current project so the VerificationDescriptor can
				// extract the data properly.
				var desc = Descriptor.Clone() as VerificationDescriptor;
				// The clone gets the original OwnerTest set explicitly before extraction runs.
				desc.OwnerTest = Descriptor.OwnerTest;

				// Persist the desc params and now execute the verification.
				PersistToDescriptor( desc );

				// Extract the data
				var values = new DescriptorValueStore();
				desc.ExtractData( desc.Targets[ desc.PrimaryTargetKey ].Host, values );


				// Execute the verification.
				VerificationResult vr = desc.Verify( values );

				// return the result
				if( vr.Passed )
					return string.Empty;
				else
				{
					var sb = new StringBuilder();
					sb.AppendLine( vr.ErrorMessage );
					sb.AppendLine( ArtOfTest.Common.Design.Exceptions.VerificationException.BuildFriendlyErrorMessage(desc, values) );
					return sb.ToString();
				}
			}
			catch( Exception ex )
			{
				// Every failure, including a failed cast of the clone, comes back as text rather
				// than being thrown.
				return "Exception: " + ex.ToString();
			}
		}

		#endregion Methods
        #region Properties

		/// <summary>
		/// String represention of the sentence.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append( DisplayName );

			sb.Append( ": {" );
			foreach( var p in ParamsList )
			{
				// Throws if any param value is null.
				sb.Append( p.Value.ToString() );
				sb.Append( " " );
			}
			sb.Append( "}" );

			return sb.ToString();
		}

		/// <summary>
		/// Get the preview string based on all the parameters.
		/// </summary>
		public string PreviewString
		{
			get
			{
				var sb = new StringBuilder();
				foreach( var p in ParamsList )
				{
					// A null Property marks static text from the definition; params that are not
					// set are left out of the preview entirely.
					if( p.Property == null )
					{
						// This means its static text, so we always append its text.
						sb.Append( p.Value.ToString() );
						sb.Append( " " );
					}
					else if( p.Property != null && p.IsSet )
					{
						// This means it IS a parameter and its SET, so we specify accordingly.
						sb.Append( "'" );
						sb.Append( p.Value.ToString() );
						sb.Append( "'" );
						sb.Append( " " );
					}
				}
				return sb.ToString();
			}
		}

	    /// <summary>
	    /// A public access to the Params collection being used to provide the parameters info. The Sentence class
	    /// builds this collection from the definition passed in and properties found on the actual
	    /// target AutomationDescriptor type. If this is null, then no actual target type is assigned to the sentence.
	    /// </summary>
	    public IDictionary<string, SentenceParam> Params { get; private set; }

		/// <summary>
		/// Return the sentence params as a list.
		/// </summary>
		public IList<SentenceParam> ParamsList { get { return Params.Values.ToList(); }}

		/// <summary>
		/// Automation descriptor represented by this sentence.
		/// </summary>
	    public AutomationDescriptor Descriptor { get; private set; }

	    /// <summary>
	    /// Returns a collection of Extended parameter informations. This is a 
	    /// dictionions collection of values.
	    /// <para>NOTE: This is populated ONLY after a call to PopulateExtendEditInfo is made.</para>
	    /// </summary>
	    public DescriptorValueStore ExtendedEditParamInfo { get; private set;}

	    /// <summary>
	    /// Returns true if the sentence is filled out and contains no empty parameters.
	    /// </summary>
	    public bool IsValid
	    {
	        // Hidden params are ignored; a sentence with no visible params counts as valid.
	        get { return Params.Values.Where( p => p.IsVisible ).All( p => p.IsSet ); }
	    }

	    /// <summary>
	    /// Display name for the sentence.
	    /// </summary>
		public string DisplayName { get; private set; }

		/// <summary>
		/// Returns true if this sentence has a live assigned descriptor and targets.
		/// </summary>
	    public bool HasLiveDescriptor
	    {
	        get { return Descriptor != null && Descriptor.Targets.Count > 0; }
	    }

	    /// <summary>
	    /// Indicates if this sentence is representing a curent execution context (such as extract parent context, etc..)
	    /// </summary>
	    public bool IsExecutionContext { get; set; }

	    #endregion Properties
		
		#region Helpers

		void InitializeExtendedInfo()
		{
			//IExtendedParamEditorInfo doesn't support ObservableCollection<String> need to reinit.
			if ( typeof( IExtendedParamEditorInfo ).IsAssignableFrom( Descriptor.GetType() ) )
			{
				_extendedInfo = Descriptor as IExtendedParamEditorInfo;
			}
		}

		void PersistToDescriptor( AutomationDescriptor desc )
		{
			if( desc == null )
				throw new ArgumentNullException( "Sentence must have a descriptor assigned to it before calling GetPresistedDescriptor. Make sure you have called AssignDescriptor prior to this call!" );

			foreach( var sp in Params.Values )
			{
				// make sure we don't persist the parameters that represent a property.
				// Why? Because persisting the string sentenceParam first, persists any parameters set to the property value OVERRIDING the edited values.
				if( sp.Property == null || !sp.IsSet )
					continue;

				// Setting a value whose type does not match the property throws from reflection.
				sp.Property.SetValue( desc, sp.Value, null );
			}
		}

		void AddMatchedParam( Match m )
		{
			// Add the param without any brackets as the lookup key.
			string val = m.Value.Trim( '{', '}' );
			if( !Params.ContainsKey( val ) )
				Params.Add( val, null );
			else
				throw new ArgumentException( String.Format( "Duplicate parameter definition found. Parameter '{0}' is duplicated in the definition '{1}'", m.Value, _definition ) );
		}

		void AddStaticTextParam( string text )
		{
			// Whitespace-only gaps between tokens produce no param.
			if (String.IsNullOrEmpty(text.Trim()))
				return;

			var sp = new SentenceParam( text, false );
			// A random key keeps static text from ever colliding with a property name or with
			// identical text elsewhere in the sentence.
			Params.Add( Guid.NewGuid().ToString(), sp );
			// make sure we hit the virtual
			sp.Value = text;
		}

		/// <summary>
		/// Only names already reserved by the definition are filled, so properties the definition
		/// does not mention never enter Params.
		/// </summary>
		void AssignParam( SentenceParam p, PropertyInfo pi )
		{
			if( Params.ContainsKey( p.Property.Name ) )
			{
				// We are setting this to the matching property in the
				// params already parsed from the definition.
				// The matching param takes precedence.
				// Note: the matching property could be identified by an alternate
				// name. This is used by the methods that need to stay backwards compatible while
				// still moving the implementation forward.
				Params[ p.Property.Name ] = p;
			}
			else
			{
				// But if we didn't find the name in the params, then we should check if there are
				// alternate names defined. In our case the attribute we need is the serialization attribute.
				var serializeAttrs = pi.GetCustomAttributes( typeof( DataMemberAttribute ), false );
				// The DataMember name is the fallback key, so a definition can keep using an older
				// name after the property is renamed.
				if( serializeAttrs.Length == 1 )
				{
					var ser = serializeAttrs[ 0 ] as DataMemberAttribute;
					if( ser.Name != null && Params.ContainsKey( ser.Name ) )
					{
						// Now we store this param by the serialization name rather than the property name.
						Params[ ser.Name ] = p;
						p.AlternatePropertyName = ser.Name;
					}
				}
			}
		}

		void ParseDefinition()
		{
			// Start at element 0 and go until there is no params defined.
			var matches = PARAM_REG_EX.Matches( _definition, 0 );

			// Example: in "Click {Name} now", the match sits at index 6 with length 6. "Click "
			// becomes static text, and the offset moves to 12.
			int endOfLastMatchOffset = 0;
			foreach( Match m in matches )
			{
				// So now make a static text parameter out of the character diff between the last match and this one.
				if( m.Index - endOfLastMatchOffset > 0 )
					AddStaticTextParam( _definition.Substring( endOfLastMatchOffset, m.Index - endOfLastMatchOffset ) );

				AddMatchedParam( m );

				endOfLastMatchOffset = m.Index + m.Length;
			}

			// Make sure we append the last static text param if any exist.
			if( endOfLastMatchOffset < _definition.Length - 1 )
				AddStaticTextParam( _definition.Substring( endOfLastMatchOffset, _definition.Length - endOfLastMatchOffset ) );
		}

		void param_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			try
			{
				if( e.PropertyName == "Value" && _extendedInfo != null )
				{
					_extendedInfo.OnParameterChanged( (SentenceParam) sender, this );
				}
			}
			catch( Exception ex )
			{
				// Exceptions from the extended editor are swallowed so that editing a value never
				// fails.
				Trace.WriteLine( "Exception in OnParameterChanged. Are you checking the HasLiveDescriptor before accessing the Targets collection? => " + ex.ToString() );
			}
		}
		

		#endregion
	}
}
