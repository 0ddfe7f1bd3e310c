namespace ArtOfTest.Common.Design.Extensibility
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   using ArtOfTest.Common;
   using ArtOfTest.Common.Serialization;


   /// <summary>
   /// A simple data store that is meant to keep a variables list in memory. This store was designed to provide 
   /// a quick way to keep things in memory grouped by descriptor, and later, based on a variable one can easily
   /// retrieve all its qualities for use.   
   /// <para>Example (You are creating a page descriptor '...(page http://www.microsoft.com)':</para>
   /// <para>  Perform:</para>
   /// <para>   contains(page.location, $targetUrl + "/default.aspx")</para>
   /// <para> You must then:</para>
   /// <para>   1) Your descriptor should contain a property for each variable that you want to extract from the verification,
   /// each one should have the SentenceParamAttribute marked attached to the property. In this
   /// case the Location property has a set of attributes that will instruct the framework to ask the user to provide a variable name.</para>
   /// <para>   2) A store similar to the ClassAttributeDataStore exists for each verification type, for example, the SimpleVerificationDataStore, or the VerificationDataStore. All these stores use the DescriptorValueStore to keep the data attribute
   /// for each descriptor.</para>
   /// <para> You can retrieve any data based on the descriptor type and a variable name that exists in the DescriptorValueStore.</para>
   /// </summary>
   [Serializable]
   [System.Diagnostics.DebuggerDisplay("RootName={RootName}, Count={Count}")]
   public class DescriptorValueStore : IXmlPersistable
   {
      #region Members

       /// <summary>
       /// The value dictionary is saved and loaded under this single key, so changing it breaks
       /// reading stores saved earlier.
       /// </summary>
       private const string ValueStoreKey = "ValueStore";

      private Dictionary<string, object> _store;

      #endregion

      #region Constructor
      public DescriptorValueStore()
      {
          _store = new Dictionary<string, object>();
      }

      /// <summary>
      /// Shallow copy: the dictionary is new, so adding or replacing names in one store does not
      /// affect the other, but the stored values and the XmlBlob are shared references.
      /// </summary>
      public DescriptorValueStore(DescriptorValueStore toCopy)
      {
        _store = new Dictionary<string, object>(toCopy._store);
        XmlBlob = toCopy.XmlBlob;
      }
      #endregion

      #region Methods
      /// <summary>
      /// Adds a new value to the store, if the store exists then it gets replaced.
      /// </summary>
      /// <param name="propertyName">Name of the property.</param>
      /// <param name="value">The value.</param>
      /// <exception cref="System.ArgumentException"> Thrown if the type of the parameter value is not marked as Serializable.</exception>
      public void Add(string propertyName, object value)
      {
        // Null is always accepted and skips the check, so a property can be stored as null; any
        // other value must be of a type marked serializable so that SaveTo can persist it.
        if(value != null && !ProjectModel.SerializationUtils.IsTypeMarkedSerializable(value.GetType()))
          throw new ArgumentException(
              string.Format("The value of type '{0}' for property '{1}' is not marked as Serializable.", value.GetType().ToString(), propertyName));

        // Replacing an existing name rather than throwing lets a verification that runs again
        // overwrite its earlier extracted value.
        if (this._store.ContainsKey(propertyName))
        {
            _store[propertyName] = value;
        }
        else
        {
            this._store.Add(propertyName, value);
        }
      }

      /// <summary>
      /// Adds a set of propertyname and value pairs to the store. Important, this method will check to make sure that the number of parameters is
      /// even.
      /// </summary>
      /// <param name="nameValuePairs">N[2][] of name value. The number of values must be even. If you set odd numbers, it will throw </param>
      /// <example>
      ///    <code>AddPairs("Url",myUrl,"Body",myBody,"Subject",null, "Status", myVar);</code>
      /// </example>
      public void AddPairs(params object[] nameValuePairs)
      {
          // An empty call adds nothing and does not throw.
          if (nameValuePairs.Length == 0)
              return;

          int remainder = 0;
          // Example: 7 arguments give remainder 1 and throw before anything is added, so a failed
          // call never leaves a partial set of pairs.
          Math.DivRem(nameValuePairs.Length, 2, out remainder);
          if (remainder != 0)
          {
              throw new ArgumentException(
                  string.Format("The number of values '{0}'is not even. Make sure the list has an even number of pair values.", nameValuePairs.Length));
          }

          for (int i = 0; i < nameValuePairs.Length; i += 2)
          {
              // Even positions must be strings or the cast throws InvalidCastException; pairs
              // before the bad one are already stored at that point.
              Add((string)nameValuePairs[i], nameValuePairs[i + 1]);  
          }
      }

      /// <summary>
      /// Retrieves a store value corresponding to the property name provided. This method is meant for internal use primarily. Users should call <see cref="DescriptorStore.GetValue"/> instead.
      /// </summary>
      /// <typeparam name="T">The type of the property to retrieve.</typeparam>
      /// <param name="propertyName">Name of the property.</param>
      /// <returns>The value of the property otherwise null.</returns>
      /// <exception cref="System.InvalidCastException">Thrown if the value stored in the store does not correspond to the type <typeparamref name="T"/>.</exception>
      /// <exception cref="System.Collections.Generic.KeyNotFoundException"> Thrown if the store does not contain a value for the property provided.</exception>
      public T GetValue<T>(string propertyName)
      {
          // Throws KeyNotFoundException for an unknown name; a stored null converts to default(T)
          // for reference types but throws NullReferenceException for value types.
          return (T)_store[propertyName];
      }

      /// <summary>
      /// Clears the store.
      /// </summary>
      public void Clear()
      {
          this._store.Clear();
      }

      /// <summary>
      /// Returns whether the data store contains information or not
      /// for a given property name.
      /// </summary>
      /// <param name="propertyName">Name of the property.</param>
      /// <returns>True if the property has a value, false otherwise.</returns>
      public bool ContainsProperty(string propertyName)
      {
          return _store.ContainsKey(propertyName);
      }
      #endregion

      #region Properties
      /// <summary>
      /// Gets the value for the specified propertyName. The type returned will 
      /// be that of the value that is stored against that property name. You must cast
      /// the returned value to the correct type. NOTE: This is programmatic method, and 
      /// will throw if the value name does not exist.
      /// </summary>
      /// <param name="propertyName"></param>
      /// <returns>The stored value against the name, of type System.Object.</returns>
      public object this[string propertyName]
      {
          // Throws KeyNotFoundException for an unknown name; use ContainsProperty first when
          // absence is expected.
          get { return _store[propertyName]; }
      }

      /// <summary>
      /// Returns the number of elements currently contained by the DescriptorValueStore
      /// </summary>
      public int Count
      {
          get { return _store.Count; }
      }
      #endregion
      
    #region IXmlPersistable Members

      public string RootName
      {
          get { return "DescriptorValueStore"; }
      }

      public System.Version CurrentVersion
      {
          get { return new System.Version("2011.1.502.0"); }
      }

      public void SaveTo(XmlStoreNode xmlStore)
      {
          xmlStore.AddValue(ValueStoreKey, _store);
      }

      public void LoadFrom(XmlStoreNode xmlStore)
      {
        // Replaces the whole dictionary, so values held before loading are dropped rather than
        // merged.
        _store = xmlStore.GetValue<Dictionary<string, object>>(ValueStoreKey);
      }

      public XmlBlob XmlBlob {get; set;}
      #endregion
   
   }
}
