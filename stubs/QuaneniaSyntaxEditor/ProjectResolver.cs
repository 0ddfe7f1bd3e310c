// Stands in for the project resolver of the .NET add-on of the syntax editor library that 010 uses (not to be had
// here): the assemblies a project references (by path or full name, mscorlib first), where the parse cache lives,
// and the source content: each code file of the project parsed with its language.
using System;
using System.Collections.Generic;
using System.IO;

namespace QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    public class DotNetProjectResolver : IDisposable
    {
        private readonly List<string> references = new List<string>();

        public DotNetProjectResolver()
        {
            this.SourceProjectContent = new SourceProjectContent();
        }

        public string CachePath { get; set; }

        public SourceProjectContent SourceProjectContent { get; }

        public IList<string> ExternalReferences
        {
            get { return this.references.AsReadOnly(); }
        }

        public void AddExternalReferenceForMSCorLib()
        {
            this.AddExternalReference(typeof(object).Assembly.FullName);
        }

        public void AddExternalReference(string assembly)
        {
            if (!this.references.Contains(assembly))
            {
                this.references.Add(assembly);
            }
        }

        public void RemoveExternalReference(string assembly)
        {
            this.references.Remove(assembly);
        }

        /// <summary>
        /// Drops the references and parsed files kept for the project.
        /// </summary>
        public void PruneCache()
        {
            this.references.Clear();
            this.SourceProjectContent.Clear();
        }

        public void Dispose()
        {
            this.SourceProjectContent.Clear();
        }
    }

    public class SourceProjectContent
    {
        private readonly Dictionary<string, ICompilationUnit> files = new Dictionary<string, ICompilationUnit>(StringComparer.OrdinalIgnoreCase);

        public ICompilationUnit this[string path]
        {
            get
            {
                ICompilationUnit unit;
                return this.files.TryGetValue(Path.GetFullPath(path), out unit) ? unit : null;
            }
        }

        public int Count
        {
            get { return this.files.Count; }
        }

        public void LoadForFile(ISemanticParserServiceProcessor language, string path)
        {
            if (language != null && File.Exists(path))
            {
                this.files[Path.GetFullPath(path)] = language.ParseFile(File.ReadAllText(path));
            }
        }

        public void Clear(string path)
        {
            this.files.Remove(Path.GetFullPath(path));
        }

        public void Clear()
        {
            this.files.Clear();
        }
    }
}
