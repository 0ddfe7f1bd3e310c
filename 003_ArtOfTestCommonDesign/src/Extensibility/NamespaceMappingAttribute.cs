namespace ArtOfTest.Common.Design.Extensibility
{
   using System;
   using System.Linq;
 

   /// <summary>
   /// The Design.ProjectModel.XmlLoader maintain an internal list of namespaces and 
   /// their mappings. When loading we often check to see if a particular extension
   /// of xaml or some other generated file as a base name space which does not exist.
   /// With this attribute we can specify mappings from one to another.
   /// </summary>
   [AttributeUsage(AttributeTargets.Assembly,AllowMultiple=true , Inherited= false)]
   public class NamespaceMappingAttribute : Attribute
    {
        /// <summary>
        /// Both names are stored unchecked; null or empty values are not rejected here.
        /// </summary>
        public NamespaceMappingAttribute(string namespaceName, string mapToNamespace)
        {
            _namespaceName = namespaceName;
            _mapToNamespace = mapToNamespace;
        }

        string _namespaceName;
        string _mapToNamespace;

        public string NamespaceName
        {
            get { return _namespaceName; }
        }

        public string MapToNamespace
        {
            get { return _mapToNamespace; }
        }
    }
}
