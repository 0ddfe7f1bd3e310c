namespace ArtOfTest.Common.Design.Extensibility
{
    using System;
    using System.Linq;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using System.Reflection;
    /// <summary>
    /// Acts as the last point of storage for verification values.
    /// Other places may hold these values before they come here.
    /// A global data base for the name, value pairs that can be extracted from different sources.
    /// </summary>
    internal static class ExtractionDataStore
    {

      /// <summary>
      /// Null until Init is called; every other member dereferences it and throws
      /// NullReferenceException before that.
      /// </summary>
      static DescriptorValueStore _dataStore;
      /// <summary>
      /// Must be called by the UI.
      /// Consider this method when porting. Anyone intending to 
      /// reference this member must must call Init(). Make sure that
      /// if the UI application is closed, the Init method is called again
      /// to prevent any residual data being left over in the store from the last time.
      /// </summary>
      public static void Init()
      {
         _dataStore = new DescriptorValueStore();
      }

      /// <summary>
      /// Returns whether the given variable already exists in the store.
      /// </summary>
      /// <param name="name"></param>
      /// <returns></returns>
      public static bool ContainsProperty(string name)
      {
        return _dataStore.ContainsProperty(name);
      }

      /// <summary>
      /// Gets a value in the store.
      /// </summary>
      /// <param name="name"></param>
      /// <returns></returns>
      public static object GetValue(string name)
      {
          // Checked first so that a missing name gives a message pointing at the missing extract
          // step instead of a bare KeyNotFoundException.
          if (_dataStore.ContainsProperty(name))
            return _dataStore[name];

        throw new ArgumentException(
          string.Format("The extracted variable '{0}' does not exist in the store. Make sure there is an extract step that has executed before executing this step.", name));
      }

      /// <summary>
      /// Adds a value to the store.
      /// </summary>
      /// <param name="dataBindVariableName"></param>
      /// <param name="value"></param>
      public static void SetValue(string dataBindVariableName, object value)
      {
         _dataStore.Add(dataBindVariableName, value);
      }

      /// <summary>
      /// Given a verification descriptor and a value store containing values for this given 
      /// verification descriptor we extract the data to use in the store keys by looking 
      /// into the properties of the descriptor and its qualities, seeking out
      /// data that has been marked as no not compare (Extracted Variables).
      /// </summary>
      /// <param name="descriptor"></param>
      /// <param name="values"></param>
      public static void AddToStore(VerificationDescriptor descriptor, DescriptorValueStore values)
      {
          string propertyName = null;

          // Only the first property whose SentenceParamAttribute is flagged as extracted and has a
          // value in the given store is used; any later ones are ignored.
          foreach (PropertyInfo pInfo in descriptor.PropertiesInfo)
          {
              object[] sentenceAttributes = pInfo.GetCustomAttributes(typeof(SentenceParamAttribute), false);
              if (sentenceAttributes.Length > 0)
              {
                  SentenceParamAttribute sentenceParam = sentenceAttributes[0] as SentenceParamAttribute;
                  if (sentenceParam.IsExtractedValue && values.ContainsProperty(pInfo.Name))
                  {
                      propertyName = pInfo.Name;
                      break;
                  } 
              }
          }

          // If no property matched, propertyName stays null and the indexer throws
          // ArgumentNullException.
          _dataStore.Add(descriptor.DataBindVariableName, values[propertyName]);
      }
   }

}
