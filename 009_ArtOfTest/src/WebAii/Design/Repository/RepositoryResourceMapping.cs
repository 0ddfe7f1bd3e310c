/*
 * Maps model and transport types to the repository collection they are stored in, the schema name
 * they are reported under, and whether they need the special serializer. The three lookups are
 * filled once in the constructor and are only read afterwards. Lookups match the exact Type: a
 * subclass of a mapped type gets no collection and its own schema name.
 */
namespace ArtOfTest.WebAii.Design.Repository
{
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.ResultsServer;
    using ArtOfTest.WebAii.Design.Execution.Profiler;
    using System;
    using System.Collections.Generic;
    using Telerik.TestStudio.Shared.Communication.Transports;

    /// <summary>
    /// This class is used to construct URLs/document types for
    /// use by Repository server classes.
    /// </summary>
    public class RepositoryResourceMapping : IRepositoryResourceMapping
    {
        /// <summary>
        /// Several types share a collection, e.g. Project and ProjectNameTransport both map to
        /// projects, and three types map to results.
        /// </summary>
        private readonly Dictionary<Type, string> _collectionPerType = new Dictionary<Type, string>();
        /// <summary>
        /// Transport types listed here are reported under the schema of the full model type they
        /// stand for.
        /// </summary>
        private readonly Dictionary<Type, Type> _schemaOverrides = new Dictionary<Type, Type>();
        /// <summary>
        /// Opt-out list: every type not in it, mapped or not, is treated as needing the special
        /// serializer.
        /// </summary>
        private readonly List<Type> _noSpecialSerializerRequired = new List<Type>();

        #region Constructors
        public RepositoryResourceMapping()
        {
            _collectionPerType[typeof(Project)] = "projects";
            _collectionPerType[typeof(TestBase)] = "tests";
            _collectionPerType[typeof(TestList)] = "testlists";
            _collectionPerType[typeof(RunResult)] = "results";
            _collectionPerType[typeof(ProjectNameTransport)] = "projects";
            _collectionPerType[typeof(TestIdTransport)] = "tests";
            // This is the manifest for the run and is the document type saved in the results collection
            _collectionPerType[typeof(ResultsFileXmlRoot)] = "results";
            _collectionPerType[typeof(LightRunResultTransport)] = "results";
            _collectionPerType[typeof(TestListResultTransport)] = "testlistresults";
            _collectionPerType[typeof(RunResultCountersTransport)] = "runresultcounters";
            _collectionPerType[typeof(ReportDefinition)] = "reportdefinitions";

            _schemaOverrides[typeof(ProjectNameTransport)] = typeof(Project);
            _schemaOverrides[typeof(TestIdTransport)] = typeof(TestBase);

            // Types that are not in this list require the SpecialSerializer.
            _noSpecialSerializerRequired.Add(typeof(TestListResultTransport));
            _noSpecialSerializerRequired.Add(typeof(RunResultCountersTransport));
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// An unmapped type yields an empty string rather than an exception.
        /// </summary>
        public string GetCollectionName(Type type)
        {
            string collectionName;
            if (_collectionPerType.TryGetValue(type, out collectionName) == false)
            {
                collectionName = string.Empty;
            }

            return collectionName;
        }

        /// <summary>
        /// For example, ProjectNameTransport returns the full name of Project, while an unlisted
        /// type returns its own full name.
        /// </summary>
        public string GetSchema(Type type)
        {
            Type schemaOverride;
            if (_schemaOverrides.TryGetValue(type, out schemaOverride))
            {
                return schemaOverride.FullName;
            }
            return type.FullName;
        }

        /// <summary>
        /// True for every type except TestListResultTransport and RunResultCountersTransport.
        /// </summary>
        public bool IsSpecialSerializerRequired(Type type)
        {
            return _noSpecialSerializerRequired.Contains(type) == false;
        }

        #endregion

    }
}
