using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// This class will provide a base implementation for data bound objects.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    public abstract class DataBoundObject
    {
        /// <summary>
        /// This field will hold our bound data row object.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected System.Data.DataRow _data;

        /// <summary>
        /// This method will return the actual data value at runtime given a property name.
        /// </summary>
        /// <param name="propertyName"></param>
        protected abstract object BindData(string propertyName);


        /// <summary>
        /// This method will generate the code expression given a property name
        /// by dynamically inspecting the property to figure out the .Net type
        /// for code generation.
        /// </summary>
        /// <param name="descriptorPropertyName">The property name requesting the data binding info.</param>
        /// <returns>The complete code statement.</returns>
        protected abstract object BindDataCode(string descriptorPropertyName, string controlPropertyName, Type controlPropertyType);

        /// <summary>
        /// Checks if the given property contains a bind expression
        /// </summary>
        /// <param name="propertyName">The property name</param>
        /// <returns>true or false is returned</returns>
        protected virtual bool IsDataBound(string propertyName)
        {
            // Off by default; subclasses that parse bind expressions override this.
            return false;
        }

        /// <summary>
        /// This method will return the actual data value at runtime given a property name.
        /// This generic version of this method will cast the object to the specified generic
        /// type.  This method will throw an exception if the cast is invalid.
        /// </summary>
        /// <typeparam name="T">The generic type.</typeparam>
        /// <param name="propertyName">The property name.</param>
        /// <returns>An object in the given generic type.</returns>
        protected virtual T BindData<T>(string propertyName)
        {
            object value = this.BindData(propertyName);
            // A null bound value gives default(T), so a value type becomes 0 or false and no
            // exception is thrown.
            if (value != null)
            {
                try
                {
                    // Convert.ChangeType needs the value to be IConvertible; when it fails, a
                    // FormatException wraps the cause with the value, property and target type.
                    return (T)Convert.ChangeType(value, typeof(T));
                }
                catch (Exception ex)
                {
                    throw new FormatException(String.Format("Unable to convert the value '{0}' for propertyName '{1}' to data type '{2}'",
                        value.ToString(), propertyName, typeof(T).ToString()), ex);
                }
            }

            return default(T);
        }

        /// <summary>
        /// This method will generate the code expression given a property name
        /// by dynamically inspecting the property to figure out the .Net type
        /// for code generation.
        /// </summary>
        /// <param name="propertyName">The property name requesting the data binding info.</param>
        /// <returns>The complete code statement.</returns>
        protected virtual object BindDataCode(string propertyName)
        {
            // Figure out property type.
            System.Reflection.PropertyInfo property;

            try
            {
                // GetProperty throws AmbiguousMatchException when a property hides an inherited
                // one with the same name.
                property = this.GetType().GetProperty(propertyName);
            }
            catch (System.Reflection.AmbiguousMatchException)
            {
                // The property may be hiding an inherited member so we can fix this by asking only for the properties
                // declared on this type
                property = this.GetType().GetProperty(propertyName, System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            }

            if (property != null)
            {
                return this.BindDataCode(propertyName, property);
            }

            throw new ArgumentException(string.Format("The property name '{0}' does not exist on this class '{1}", propertyName, this.GetType()));
        }

        /// <summary>
        /// This method will generate the code expression given a property name
        /// by dynamically inspecting the property to figure out the .Net type
        /// for code generation.
        /// </summary>
        /// <param name="propertyName">The property name requesting the data binding info.</param>
        /// <param name="customPropertyToBind">A custom PropertyInfo to bind on rather than to the property associated with the property name.</param>
        /// <returns>The complete code statement.</returns>
        protected virtual object BindDataCode(string propertyName, System.Reflection.PropertyInfo customPropertyToBind)
        {
            if (customPropertyToBind != null)
            {
                // The descriptor property name is kept, while the name and type of the supplied
                // PropertyInfo decide the generated conversion.
                return this.BindDataCode(propertyName, customPropertyToBind.Name, customPropertyToBind.PropertyType);
            }
            else
            {
                throw new System.ArgumentNullException("customPropertyToBind", "PropertyInfo passed in is null");
            }
        }

        /// <summary>
        /// This property is simple representation of a data row in the designer and matches
        /// the property of the same name in DataAct. This property will hold a System.Data.DataRow
        /// because IT HAS to be available at design time so the designer code can replace bind
        /// expressions.  This property is also used heavily by the designer logic to generate
        /// run-time code for data driven testing.
        /// </summary>
        [Browsable(false)]
        public virtual System.Data.DataRow Data
        {
            get { return this._data; }
            set { this._data = value; }
        }
    }
}
