using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Services.Interfaces;
using Telerik.TestStudio.Interfaces.Serialization;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Services
{
    /// <summary>
    /// Class to manage load and store of the performance counter templates
    /// </summary>
    public class CounterTemplateStore : ICounterTemplateStore
    {
        /// <summary>
        /// Serializer used to serialize and deserialize counter templates
        /// </summary>
        private ISerializerService _serializer
        {
            // Each access builds a new serializer, so one call to AvailableTemplates or
            // StoreTemplates may create several instances.
            get { return new SerializerService(); }
        }
        /// <summary>
        /// Gets locations of the available counter templates.
        /// </summary>
        public IEnumerable<IPerformanceCounterTemplate> AvailableTemplates
        {
            get
            {
                var templates = new List<IPerformanceCounterTemplate>();
                // Reading TemplateFolder creates the folder when it is missing, so a first run
                // lists no templates instead of throwing.
                var templateFiles = Directory.GetFiles(TemplateFolder);
                foreach (var filePath in templateFiles)
                {
                    // EndsWith here is ordinal and case-sensitive, so a file named with
                    // ".PERFTEMPLATE" is not listed.
                    if (filePath.EndsWith(TemplateExtension))
                    {
                        var templateContents = File.ReadAllText(filePath);
                        // A file that cannot be deserialized throws out of the getter, and no
                        // templates at all are returned.
                        var template = _serializer.DeserializeFromJSON<IPerformanceCounterTemplate>(templateContents, true);
                        // SourcePath is set from where the file was found and is what
                        // DeleteTemplates later removes.
                        template.SourcePath = filePath;
                        templates.Add(template);
                    }
                }

                return templates;
            }
        }

        /// <summary>
        /// Get the extension of the stored templates
        /// </summary>
        private static string TemplateExtension
        {
            get { return ".perfTemplate"; }
        }

        /// <summary>
        /// Ensures that the folder that counter templates are stored in exists and returns that path
        /// </summary>
        /// <returns>The folder where counter templates are stored</returns>
        private static string TemplateFolder
        {
            get
            {
                var templatePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Telerik\WebUI Test Studio\Performance");
                if (!Directory.Exists(templatePath))
                {
                    Directory.CreateDirectory(templatePath);
                }

                return templatePath;
            }
        }

        /// <summary>
        /// Deletes the specified counter templates.
        /// </summary>
        /// <param name="templatesToDelete">The counter templates to delete.</param>
        public void DeleteTemplates(IEnumerable<IPerformanceCounterTemplate> templatesToDelete)
        {
            foreach (var template in templatesToDelete)
            {
                // File.Delete does not throw when the file is already gone, but it does throw for
                // a null or empty SourcePath, as with a template that was never loaded from disk.
                File.Delete(template.SourcePath);
            }
        }

        /// <summary>
        /// Stores the specified collection of counter templates.
        /// </summary>
        /// <param name="templatesToStore">The counter templates to store.</param>
        public void StoreTemplates(IEnumerable<IPerformanceCounterTemplate> templatesToStore)
        {
            foreach (var template in templatesToStore)
            {
                // Each save gets a new GUID file name, so saving the same template twice writes
                // two files and never overwrites an existing one.
                var templatePath = Path.Combine(TemplateFolder, Guid.NewGuid() + TemplateExtension);
                var templateContents = _serializer.SerializeToJSON(template, true);
                File.WriteAllText(templatePath, templateContents);
            }
        }
    }
}
