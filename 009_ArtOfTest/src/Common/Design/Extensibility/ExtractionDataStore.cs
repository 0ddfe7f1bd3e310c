using System;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// This class is used to do data-driven testing based on the result of a VerificationStep extraction step.
    /// Add the extracted data to the this global store then use it in the VerificationStep
	/// </summary>
	internal static class ExtractionDataStore
	{
	    /// <summary>
	    /// Null until Init runs; every member throws NullReferenceException before the first Init.
	    /// </summary>
	    private static DescriptorValueStore _dataStore;

	    /// <summary>
	    /// Re-Init the values store, this is called in the beginning of every test
	    /// </summary>
	    public static void Init()
	    {
	        // Replaces the store, dropping all values extracted by the previous test.
	        _dataStore = new DescriptorValueStore();
	    }

	    /// <summary>
        /// Check if the store contains a value
	    /// </summary>
	    public static bool ContainsProperty(string name)
	    {
	        return _dataStore.ContainsProperty(name);
	    }

	    /// <summary>
	    /// Get a value 
	    /// </summary>
	    public static object GetValue(string name)
	    {
	        if (_dataStore.ContainsProperty(name))
	            return _dataStore[name];
	        else
	            throw new ArgumentException(
	                string.Format(
	                    "The extracted variable '{0}' does not exist in the store. Make sure there is an extract step that has executed before executing this step.",
	                    name));
	    }

	    /// <summary>
        /// Add the extracted values of a verification step
	    /// </summary>
	    public static void AddToStore(VerificationDescriptor descriptor, DescriptorValueStore values)
	    {
	        string extractedPropertyKey = null;
            //loop to find the extracted parameter in the descriptor
	        foreach (var pi in descriptor.PropertiesInfo)
	        {
	            var attrs = pi.GetCustomAttributes(typeof(SentenceParamAttribute), false);
	            if (attrs.Length == 0)
	                continue;
	            var attr = attrs[0] as SentenceParamAttribute;
	            if (attr.IsExtractedValue && values.ContainsProperty(pi.Name))
	            {
	                extractedPropertyKey = pi.Name;
	                break;
	            }
	        }

	        //Assume everything about the verification step is validated (done by IsValid / Validate)
	        //Add to tore
	        _dataStore.Add(descriptor.DataBindVariableName, values[extractedPropertyKey]);
	    }

	    /// <summary>
	    /// Adding the same name twice relies on DescriptorValueStore.Add's duplicate behavior.
	    /// </summary>
	    public static void SetValue(string dataBindVariableName, object value)
	    {
	        _dataStore.Add(dataBindVariableName, value);
	    }
	}
}
