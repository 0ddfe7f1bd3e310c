/*
 * Rewrites Silverlight .xap packages (zip archives) so they carry the automation extension,
 * System.Windows.dll and any user-supplied assemblies, patches an XHTML test page that hosts the
 * plug-in, and finds out-of-browser install folders. AppendAutomationExtension reads the zip, asks
 * TryUpdateAppManifest to register the assemblies in AppManifest.xaml, then adds the matching zip
 * entries and re-saves only if something changed. TryUpdateAppManifest uses CheckIfDllEntryExists
 * for the custom names. Both methods read the custom assembly list and streams kept on
 * SilverlightApp. GetAbsoluteAppPath combines PathValidation with OutOfBrowserDirectory to resolve
 * a relative app folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using System.Xml;
using ArtOfTest.Common;
using Ionic.Zip;
using User32 = ArtOfTest.Common.Win32.NativeMethods.User32;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Provides access to internal Silverlight mechanisms and methods
    /// </summary>
    internal static class SilverlightUtils
    {
        /// <summary>
        /// Regex to put together the final URL
        /// </summary>
        public static readonly Regex OriginalSourceUriRegex = new Regex("OriginalSourceUri=(http://.+\\.xap)", RegexOptions.Compiled);

        /// <summary>
        /// Character class built from Path.GetInvalidPathChars, escaped so that characters like ']'
        /// or '\' stay literal; GetAbsoluteAppPath strips every match, so where '|' is invalid
        /// "a|b" becomes "ab".
        /// </summary>
        private static readonly Regex PathValidation = new Regex(string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidPathChars()))), RegexOptions.Compiled);
        /// <summary>
        /// The same name serves as the zip entry name and as the manifest Source attribute, so both
        /// checks must agree on it.
        /// </summary>
        private const string SL_AUTOMATION_EXTENSION_DLL = "ArtOfTest.SLExtension.dll";
        private const string SYSTEM_WINDOWS_DLL = "System.Windows.dll";

        /// <summary>
        /// Add our automation extensions to the passed in Silverlight package and return the result
        /// </summary>
        /// <param name="originalXapFile"></param>
        /// <param name="forceUpdate">Forces xap to be updated by deleting previously injected dlls</param>
        /// <returns></returns>
        public static MemoryStream AppendAutomationExtension(MemoryStream originalXapFile, bool forceUpdate = false)
        {
            MemoryStream newXapFile = null;

            try
            {
                bool appended = false;
                newXapFile = new MemoryStream();
                // ToArray copies the whole buffer whatever the current Position is, so the zip is
                // read from its first byte and the caller's stream is not consumed.
                ZipFile xap = ZipFile.Read(new MemoryStream(originalXapFile.ToArray()));
                bool outOfBrowser;

                // Update the AppManifest.xaml (if present) to contain the new assembly part for the SL extension dll.
                // App with no AppManifest means its a free standing dll which we can't modify
                ZipEntry appManifest = xap["AppManifest.xaml"];
                // Without a manifest the package is treated as out-of-browser and handed back
                // unchanged further down.
                if (appManifest == null)
                {
                    outOfBrowser = true;
                }
                else
                {
                    outOfBrowser = false;
                    MemoryStream oldManifest = new MemoryStream();
                    MemoryStream updatedManifest;

                    // The manifest is extracted into a separate stream and rewound before parsing;
                    // TryUpdateAppManifest also seeks to 0 itself.
                    appManifest.Extract((Stream)oldManifest);
                    oldManifest.Seek(0, SeekOrigin.Begin);
                    appended = TryUpdateAppManifest(oldManifest, out updatedManifest);
                    // TryUpdateAppManifest assigns updatedManifest on every path, even when
                    // nothing changed, so this Seek does not see null; its bytes are used only
                    // when appended is true.
                    updatedManifest.Seek(0, SeekOrigin.Begin);
                    if (appended)
                    {
                        // The old entry is removed first so the rewritten manifest can take the
                        // same name.
                        xap.RemoveEntry("AppManifest.xaml");
                        xap.AddEntry("AppManifest.xaml", updatedManifest.ToArray());
                    }
                }

                if (outOfBrowser)
                {
                    // Rewound so the caller reads the unchanged package from the start.
                    originalXapFile.Seek(0, SeekOrigin.Begin);
                    return originalXapFile;
                }
                else
                {
                    // Add the dll only if the xap doesn't already contain it.
                    if (!xap.EntryFileNames.Contains(SL_AUTOMATION_EXTENSION_DLL) | forceUpdate)
                    {
                        appended = true;
                        // UpdateEntry adds the entry or replaces an existing one, so with
                        // forceUpdate an extension already in the package is overwritten with the
                        // embedded resource.
                        xap.UpdateEntry(SL_AUTOMATION_EXTENSION_DLL, Resources.ArtOfTest_SLExtension);
                    }

                    // Silverlight 5 enables deep reflection capabilities which requires us to inject our own version of System.Windows.dll into the xap
                    if (!xap.EntryFileNames.Contains(SYSTEM_WINDOWS_DLL))
                    {
                        try
                        {
                            // Example: with ProgramFiles "C:\Program Files (x86)" the file is read
                            // from "C:\Program Files (x86)\Microsoft
                            // Silverlight\<RegistryConstants.SilverlightVersion>\System.Windows.dll".
                            var sysWindows = Path.Combine(Path.Combine(Path.Combine(ProgramFiles, "Microsoft Silverlight"), RegistryConstants.SilverlightVersion), SYSTEM_WINDOWS_DLL);
                            xap.AddEntry(SYSTEM_WINDOWS_DLL, MemoryStreamFromFilename(sysWindows).ToArray());
                            // Set only after AddEntry succeeds; a missing or unreadable file is
                            // traced and the package goes on without it.
                            appended = true;
                        }
                        catch (Exception exception)
                        {
                            TraceInfo.Framework.ReportException(exception, "Unable to inject System.Windows.dll");
                        }
                    }

                    //Inject custom Silverlight assemblies if they were specified by the user
                    if (SilverlightApp._customSilverlightAssemblies != null)
                    {
                        // Each key is the zip entry name of a custom assembly; names already in
                        // the package are skipped, so an assembly the app ships itself is never
                        // replaced.
                        foreach (var entryName in SilverlightApp._customSilverlightAssemblies.Keys)
                        {
                            if (!xap.ContainsEntry(entryName))
                            {
                                SilverlightApp._customSilverlightAssemblies[entryName].Seek(0, SeekOrigin.Begin);
                                xap.AddEntry(entryName, SilverlightApp._customSilverlightAssemblies[entryName].ToArray());
                                appended = true;
                            }
                        }
                    }

                    // The zip is saved only when an entry was added or replaced. Otherwise the
                    // caller gets back the very stream it passed in, left at whatever position it
                    // had.
                    if (appended)
                    {
                        xap.Save(newXapFile);
                        newXapFile.Seek(0, SeekOrigin.Begin);
                    }
                    else
                    {
                        newXapFile = originalXapFile;
                    }
                    return newXapFile;
                }
            }
            catch (Exception ex)
            {
                // Every failure is traced. Zip and IO errors return the original package rewound,
                // as the comment below says; any other exception is rethrown.
                TraceInfo.Framework.ReportException(ex, "FilterFileInt");
                // if we can't read the zip file: return it unmodified
                if (ex is ZipException || ex is IOException)
                {
                    originalXapFile.Seek(0, SeekOrigin.Begin);
                    return originalXapFile;
                }
                throw;
            }
        }

        /// <summary>
        /// Update the AppManifest.xaml in the xap to load our extension assembly and enable scripting.
        /// </summary>
        private static bool TryUpdateAppManifest(MemoryStream inputManifest, out MemoryStream updatedManifest)
        {
            bool wasUpdated = false;

            // The "deploy" prefix maps the deployment namespace, and the Deployment root must be
            // in that namespace or the XPath below finds nothing.
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(new NameTable());
            nsmanager.AddNamespace("deploy", "http://schemas.microsoft.com/client/2007/deployment");
            nsmanager.AddNamespace("x", "http://schemas.microsoft.com/winfx/2006/xaml");

            // With a null resolver, DTDs and external entities named in the manifest are not
            // fetched while loading.
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            inputManifest.Seek(0, SeekOrigin.Begin);
            doc.Load(inputManifest);

            XmlElement deployment = (XmlElement)doc.SelectSingleNode(string.Format("/{0}:Deployment", "deploy"), nsmanager);

            // if the xap doesn't allow scripting at all, modify it
            if (!deployment.GetAttribute("ExternalCallersFromCrossDomain").Equals("ScriptableOnly", StringComparison.OrdinalIgnoreCase))
            {
                // Runs when the attribute is missing (GetAttribute returns an empty string) or
                // holds any other value; the comparison ignores case, so "scriptableonly" is left
                // as it is.
                deployment.SetAttribute("ExternalCallersFromCrossDomain", "ScriptableOnly");
                wasUpdated = true;
            }

            XmlElement parts = (XmlElement)doc.SelectSingleNode(string.Format("/{0}:Deployment/{0}:Deployment.Parts", "deploy"), nsmanager);
            // These names start out as "still required"; any found among the existing
            // AssemblyParts is struck off, and whatever remains is appended below.
            List<string> dlls = new List<string>() { SL_AUTOMATION_EXTENSION_DLL, SYSTEM_WINDOWS_DLL };

            //Iterate over each AssemblyPart and check if it's ours
            foreach (XmlNode node in parts.GetElementsByTagName("AssemblyPart"))
            {
                // The Source match is case-sensitive. Example: a manifest already listing
                // Source="System.Windows.dll" leaves only ArtOfTest.SLExtension.dll to add.
                var sourceAttr = node.Attributes.GetNamedItem("Source").Value;
                var requiredDll = dlls.SingleOrDefault((dll => dll.Equals(sourceAttr)));
                if (!string.IsNullOrEmpty(requiredDll))
                {
                    dlls.Remove(requiredDll);
                }
            }

            foreach (var dll in dlls)
            {
                // The part is created in the deployment namespace so that it matches the existing
                // parts. Its x:Name is the file name without extension, e.g.
                // "ArtOfTest.SLExtension".
                XmlElement node = doc.CreateElement("AssemblyPart", "http://schemas.microsoft.com/client/2007/deployment");
                node.SetAttribute("Name", "http://schemas.microsoft.com/winfx/2006/xaml", Path.GetFileNameWithoutExtension(dll));
                node.SetAttribute("Source", dll);
                parts.AppendChild(node);
                wasUpdated = true;
            }

            // Custom names are checked against the current children of Deployment.Parts, including
            // the parts just appended above, so each one is added at most once.
            foreach (var entryName in SilverlightApp.CustomAssemblies)
            {
                if (!CheckIfDllEntryExists(entryName, parts))
                {
                    XmlElement node = doc.CreateElement("AssemblyPart", "http://schemas.microsoft.com/client/2007/deployment");
                    node.SetAttribute("Name", "http://schemas.microsoft.com/winfx/2006/xaml", Path.GetFileNameWithoutExtension(entryName));
                    node.SetAttribute("Source", entryName);
                    parts.AppendChild(node);
                    wasUpdated = true;
                }
            }

            // The out stream stays empty when nothing changed; the caller replaces the manifest
            // only when this method returns true.
            updatedManifest = new MemoryStream();
            if (wasUpdated)
                doc.Save(updatedManifest);

            return wasUpdated;
        }

        /// <summary>
        /// Looks only at direct children of the given node; nodes without attributes, such as
        /// comments or text, have null Attributes and are skipped. The Source match is exact and
        /// case-sensitive.
        /// </summary>
        private static bool CheckIfDllEntryExists(string entryName, XmlElement node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Attributes != null)
                {
                    var attr = childNode.Attributes.GetNamedItem("Source");
                    if (attr != null && attr.Value == entryName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// If the index.html doesn't have the right attributes for Silverlight it won't work. Fix up an index.html file.
        /// </summary>
        /// <remarks>
        /// The Object Element in the Html page needs to contain the source tag and the EnableHTMLAccess tag set to True.
        /// </remarks>
        public static void UpdateIndexHtml(string indexFile, string xapFile, bool elevated)
        {
            //Get HTML Element from index.html
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(new NameTable());
            // The page must parse as XML with the XHTML namespace, and the plug-in object must sit
            // at html/body/div/object, or SelectSingleNode returns null.
            nsmanager.AddNamespace("xhtml", "http://www.w3.org/1999/xhtml");

            //load the index.html
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(indexFile);

            string objectXPath = "/{0}:html/{0}:body/{0}:div/{0}:object";
            // XPath 1.0 has no lower-case function, so translate lowercases the attribute value;
            // "Source", "SOURCE" and "source" all match the lowercase literal.
            string xpathTranslate = "translate(@{0},'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='{1}'";

            // set source param
            string sourceXPath = string.Format(objectXPath + "/{0}:param", "xhtml") + "[" + string.Format(xpathTranslate, "name", "source") + "]";
            ((XmlElement)doc.SelectSingleNode(sourceXPath, nsmanager)).Attributes.GetNamedItem("value").Value = xapFile.Replace('\\', '/');

            // check for enablehtmlaccess param
            string accessXPath = string.Format(objectXPath + "/{0}:param", "xhtml") + "[" + string.Format(xpathTranslate, "name", "enablehtmlaccess") + "]";
            XmlElement enableHtmlAccess = (XmlElement)doc.SelectSingleNode(accessXPath, nsmanager);
            if (enableHtmlAccess == null)
            {
                // add enablehtmlaccess param
                enableHtmlAccess = doc.CreateElement("param", "http://www.w3.org/1999/xhtml");
                // A new param gets a name and an empty value attribute; the value is then set to
                // "true" below for both a new and an existing param.
                XmlAttribute nameAttr = doc.CreateAttribute("name");
                XmlAttribute valueAttr = doc.CreateAttribute("value");

                nameAttr.Value = "enablehtmlaccess";
                enableHtmlAccess.Attributes.Append(nameAttr);
                enableHtmlAccess.Attributes.Append(valueAttr);

                ((XmlElement)doc.SelectSingleNode(string.Format(objectXPath, "xhtml"), nsmanager)).AppendChild(enableHtmlAccess);
            }
            enableHtmlAccess.Attributes.GetNamedItem("value").Value = "true";

            // remove multiple x-ua-compatible metas
            string metaXuaCompatXpath = string.Format("/{0}:html/{0}:head/{0}:meta", "xhtml") + "[" +
                string.Format(xpathTranslate, "http-equiv", "x-ua-compatible") + " and " +
                string.Format(xpathTranslate, "content", "ie=emulateie7") + "]";
            // Matches metas with http-equiv x-ua-compatible and content IE=EmulateIE7, ignoring
            // case. When there is more than one, only the first is removed, so three matches leave
            // two.
            var metaXuaCompat = doc.SelectNodes(metaXuaCompatXpath, nsmanager);
            if (metaXuaCompat != null && metaXuaCompat.Count > 1)
            {
                metaXuaCompat[0].ParentNode.RemoveChild(metaXuaCompat[0]);
            }

            // output
            XmlWriterSettings settings = new XmlWriterSettings();
            // Elevated output uses Environment.NewLine (CRLF on Windows); otherwise lines end with
            // a bare "\n".
            settings.NewLineChars = elevated ? Environment.NewLine : "\n";
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.Encoding = Encoding.Unicode;
            settings.OmitXmlDeclaration = true;
            settings.ConformanceLevel = ConformanceLevel.Auto;
            settings.Indent = true;

            // The page is written to a ".tmp" file and then swapped in by File.Replace, which
            // keeps the previous page as ".bak".
            var writer = XmlWriter.Create(indexFile + ".tmp", settings);
            doc.WriteTo(writer);
            writer.Close();

            File.Replace(indexFile + ".tmp", indexFile, indexFile + ".bak");
        }

        /// <summary>
        /// Searches the Program Files directory in correct OS
        /// </summary>
        public static string ProgramFiles
        {
            get
            {
                // True for a 64-bit process, or for a 32-bit process on 64-bit Windows, where
                // WOW64 sets PROCESSOR_ARCHITEW6432; both cases use the x86 Program Files folder.
                if (IntPtr.Size == 8 || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
                {
                    return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                }
                else
                {
                    return Environment.GetEnvironmentVariable("ProgramFiles");
                }
            }
        }

        /// <summary>
        /// Gets out of browser directory
        /// </summary>
        /// <param name="elevated">Whether application is elevated</param>
        public static string OutOfBrowserDirectory(bool elevated)
        {
            string oobDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            if (User32.MajorVersion >= 6)
            {
                oobDirectory = oobDirectory.Substring(0, oobDirectory.LastIndexOf('\\'));
                if (elevated)
                {
                    oobDirectory = Path.Combine(oobDirectory, "Local");
                }
                else
                {
                    oobDirectory = Path.Combine(oobDirectory, "LocalLow");
                }
            }

            oobDirectory = Path.Combine(oobDirectory, @"Microsoft\Silverlight\OutOfBrowser");
            return oobDirectory;
        }

        /// <summary>
        /// Get the absolute path from the relative one the one that processes expects.
        /// </summary>
        public static bool GetAbsoluteAppPath(string relativePath, out string absolutePath, out bool elevated)
        {
            // The outs are set first so every false return leaves an empty path and elevated
            // false.
            absolutePath = string.Empty;
            elevated = false;
            if (string.IsNullOrEmpty(relativePath))
            {
                return false;
            }

            // Validate
            relativePath = PathValidation.Replace(relativePath, string.Empty);
            // The input can become empty after the invalid characters are stripped, e.g. a path
            // made only of such characters.
            if (string.IsNullOrEmpty(relativePath))
            {
                return false;
            }

            // Try the elevated path
            string elevatedPath = Path.Combine(OutOfBrowserDirectory(true), relativePath);
            string normalPath = Path.Combine(OutOfBrowserDirectory(false), relativePath);
            // The elevated folder wins when both exist, but it is checked only on major version 6
            // and later.
            if ((User32.MajorVersion >= 6) && Directory.Exists(elevatedPath))
            {
                absolutePath = elevatedPath;
                elevated = true;
            }
            else if (Directory.Exists(normalPath))
            {
                absolutePath = normalPath;
            }

            if (User32.MajorVersion >= 5 && User32.MajorVersion < 6)
            {
                // On major version 5, elevated is reported as true whichever folder was found, and
                // even when none was.
                elevated = true;
            }

            return !string.IsNullOrEmpty(absolutePath);
        }

        /// <summary>
        /// Covert a filename to a memory stream
        /// </summary>
        public static MemoryStream MemoryStreamFromFilename(string filename)
        {
            FileStream filestream = File.OpenRead(filename);
            MemoryStream memorystream = new MemoryStream();
            // The length is set first so that GetBuffer exposes a buffer big enough for the file;
            // SetLength leaves Position at 0, so the returned stream reads from the start.
            memorystream.SetLength(filestream.Length);
            filestream.Read(memorystream.GetBuffer(), 0, (int)filestream.Length);
            memorystream.Flush();
            filestream.Close();

            return memorystream;
        }

        /// <summary>
        /// Convert a memory stream into a file
        /// </summary>
        public static void WriteFileFromMemoryStream(MemoryStream stream, string filename)
        {
            stream.Flush();

            // The old file is deleted first because OpenWrite does not truncate, and a longer old
            // file would otherwise keep trailing bytes.
            File.Delete(filename);
            FileStream filestream = File.OpenWrite(filename);

            // WriteTo writes the stream's whole contents regardless of its Position.
            stream.WriteTo(filestream);
            filestream.Flush();
            filestream.Close();
        }
    }
}
