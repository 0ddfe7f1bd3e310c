/*
 * Resolves text resources stored as child elements of a "resources" element in XML files, so that
 * each element's local name is a key and its inner XML is the value. GetResource decides how to
 * look up a value from which of alias and file it was given. It records alias-to-file bindings,
 * loads each file only once into a cache keyed by full path, and returns the trimmed value or an
 * empty string. Aliases, file paths and keys are lowercased first, so lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Telerik.BuildTasks
{
    /// <summary>
    /// Loads XML files with string resources.
    /// </summary>
    public class TextResourceFileLoader
    {
        /// <summary>
        /// Maps a lowercased alias to a lowercased file path. Only calls that pass both an alias
        /// and a file fill it; calls that pass just the alias read it.
        /// </summary>
        private Dictionary<string, string> aliases = new Dictionary<string, string>();
        /// <summary>
        /// Cache keyed by full path; each inner map goes from lowercased element name to inner XML.
        /// Files that fail to load are not cached, so they are tried again on every request.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> resourceFiles = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Finds resource for given xml resource file and alias or file path.
        /// </summary>
        /// <param name="alias">Given resource file alias.</param>
        /// <param name="file">Given resource file path (relative to main file).</param>
        /// <param name="resource">Resource to find.</param>
        public string GetResource(string alias, string file, string resource)
        {
            // Bit flags: 1 when an alias is given and 2 when a file is given, giving 0 (neither),
            // 1 (alias only), 2 (file only) or 3 (both).
            int part = 0;
            if (!string.IsNullOrEmpty(alias))
            {
                part++;
                alias = alias.ToLower();
            }
            if (!string.IsNullOrEmpty(file))
            {
                part += 2;
                file = file.ToLower();
            }

            if (!string.IsNullOrEmpty(resource))
                resource = resource.ToLower();

            string res, cur;
            switch (part)
            {
                // Neither alias nor file: the first loaded file that holds the key wins, and its
                // value is returned untrimmed. Files no earlier call has loaded are not searched.
                case 0:
                    foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in resourceFiles)
                        if (keyValue.Value.TryGetValue(resource.ToLower(), out res))
                            return res;
                    break;
                case 1:
                    // The alias's bound path overwrites file; an alias with no binding falls
                    // through to the empty result.
                    if (aliases.TryGetValue(alias, out file))
                        return GetResource(GetResourceFile(file), resource);
                    break;
                case 2:
                    return GetResource(GetResourceFile(file), resource);
                case 3:
                    // The first use of an alias binds it to this file. A later use with a
                    // different path throws, and a repeat with the same path is accepted.
                    if (aliases.ContainsKey(alias))
                    {
                        cur = aliases[alias];
                        if (string.Compare(cur, file) != 0)
                            throw new Exception("Same alias used multiple times");
                    }
                    else
                        aliases[alias] = file;
                    return GetResource(GetResourceFile(file), resource);
                default:
                    break;
            }

            return string.Empty;
        }

        private Dictionary<string, string> GetResourceFile(string file)
        {
            // Relative paths resolve against the process's current directory, so relative and
            // absolute spellings of one file share a single cache entry.
            string path = Path.GetFullPath(file);
            if (string.IsNullOrEmpty(path))
                return null;

            Dictionary<string, string> resource;
            if (!resourceFiles.TryGetValue(path, out resource))
            {
                // Null here means the file is missing or has no "resources" element.
                resource = LoadResourceFile(path);
                if (resource != null)
                    resourceFiles[path] = resource;
            }

            return resource;
        }

        private Dictionary<string, string> LoadResourceFile(string path)
        {
            if (!File.Exists(path))
                return null;

            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (XmlReader fileReader = XmlReader.Create(stream))
            {
                XmlReader xmlReader = fileReader;

                if (!xmlReader.ReadToDescendant("resources"))
                    return null;

                // ReadSubtree limits reading to the resources element, and the Read places the
                // reader on that element.
                xmlReader = xmlReader.ReadSubtree();
                xmlReader.Read();

                xmlReader.MoveToContent();
                if (xmlReader.NodeType != XmlNodeType.Element)
                    return null;

                Dictionary<string, string> keyValue = new Dictionary<string, string>();
                bool more = xmlReader.Read();
                // ReadInnerXml on an element captures its content and also moves past it, so only
                // non-element nodes need an explicit Read. A repeated element name overwrites the
                // earlier value. Nested elements stay as markup inside their parent's value.
                while (more)
                {
                    xmlReader.MoveToContent();
                    if (xmlReader.NodeType == XmlNodeType.Element)
                        keyValue[xmlReader.LocalName.ToLower()] = xmlReader.ReadInnerXml();
                    else
                        more = xmlReader.Read();
                }

                return keyValue;
            }
        }

        /// <summary>
        /// Returns an empty string when the file did not load or the key is absent. The caller must
        /// already have lowercased the key.
        /// </summary>
        private string GetResource(Dictionary<string, string> dictionary, string resource)
        {
            if (dictionary == null)
                return string.Empty;

            string res = null;
            if (!dictionary.TryGetValue(resource, out res))
                return string.Empty;

            return res.Trim();
        }
    }
}
