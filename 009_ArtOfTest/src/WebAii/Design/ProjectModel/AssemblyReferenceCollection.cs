using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The assemblies a project's code references (UserSettings.ProjectReferences): a simple name ("System"), a full
    /// display name, or a path to a .dll. Changes are reported through CollectionChanged, which marks the settings dirty.
    /// </summary>
    public class AssemblyReferenceCollection : ObservableCollection<string>
    {
        public AssemblyReferenceCollection()
        {
        }

        public AssemblyReferenceCollection(IEnumerable<string> references)
            : base(references)
        {
        }
    }
}
