/*
 * Rewrites the test run settings XML just before a test execution so that the run picks up the
 * JustMock data collectors. AddRunSettings is the entry point, and it acts only on execution
 * requests. It prepends the installed DataCollectors folder to TestAdaptersPaths and appends a
 * JustMockDataCollector element with an optional debug configuration. It then replaces the
 * matching code coverage collector with a wrapper element that carries the original's attributes
 * and configuration inside a SinkDataCollector node. All edits go through one XPathNavigator over
 * the caller's document, and MoveToChild creates any missing element on the way, so sparse
 * settings still get the full path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Microsoft.VisualStudio.TestPlatform.ObjectModel;
using Microsoft.VisualStudio.TestWindow.Extensibility;
using Microsoft.Win32;
using Telerik.JustMock.DebugWindow.Service.Client;
using EqtTrace = Microsoft.VisualStudio.TestPlatform.ObjectModel.EqtTrace;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Telerik.JustMock.VS.Async
{
    /// <summary>
    /// MEF exports the class both as itself and as IRunSettingsService; the SettingsName attribute
    /// and the Name property share one constant, so the two always agree.
    /// </summary>
    [Export]
    [Export(typeof(IRunSettingsService))]
    [SettingsName(SettingsName)]
    public class DataCollectorExtensibility : IRunSettingsService
    {
        public const string SettingsName = "DataCollectorExtensibility";
        public string Name => SettingsName;

        /// <summary>
        /// Registry key and folder names that GetDataCollectorPath uses to turn the installed
        /// binary path into the data collector folder.
        /// </summary>
        private static class JustMock
        {
            internal const string DataCollectorsDirectory = "DataCollectors";

            internal static class Registry
            {
                internal const string KeyName = @"Software\Telerik\JustMock";
                internal const string BinaryPathValueName = "BinaryPath";
            }
        }

        /// <summary>
        /// Element and attribute names of the run settings schema; every search in
        /// GetDataCollectorNavigator and every write below uses these, so renaming one here changes
        /// both sides together.
        /// </summary>
        private static class RunSettings
        {
            internal static class ElementNames
            {
                internal const string RunSettings = "RunSettings";
                internal const string RunConfiguration = "RunConfiguration";
                internal const string TestAdaptersPaths = "TestAdaptersPaths";
                internal const string DataCollectionRunSettings = "DataCollectionRunSettings";
                internal const string DataCollectors = "DataCollectors";
                internal const string DataCollector = "DataCollector";
                internal const string Configuration = "Configuration";
                internal const string SinkDataCollector = "SinkDataCollector";
                internal const string DebugWindow = "DebugWindow";
                internal const string CLRIEInstrumentationNetCore = "CLRIEInstrumentationNetCore";
            }

            internal static class AttributeNames
            {
                internal static class DataCollector
                {
                    internal const string Uri = "uri";
                    internal const string FriendlyName = "friendlyName";
                    internal const string AssemblyQualifiedName = "assemblyQualifiedName";
                    internal const string IsLinked = "isLinked";
                    internal const string IsDebugging = "isDebugging";
                }
            }
        }

        private const string MissingInstallationPathErrorMessage = "An issue was encountered while reading the JustMock installation path.";
        /// <summary>
        /// Format string with one placeholder, filled by PrependTestAdaptorPath with the folder it
        /// looked for.
        /// </summary>
        private const string DataCollectorPathDoesNotExistErrorMessage = "The JustMock data collector path does not exist: {0}";

        /// <summary>
        /// Collectors appended on every execution run. The entry classes do not override equality,
        /// so this set compares by reference and acts like a list. ConfigureDataCollectorEntry
        /// overwrites each entry's Configuration on every call, so this shared static state is
        /// replaced on each run rather than accumulated.
        /// </summary>
        private static HashSet<DataCollectorInsertEntry> insertEntries = new HashSet<DataCollectorInsertEntry>
        {
            new DataCollectorInsertEntry
            {
                Uri = "datacollector://telerik/justmockdatacollector/2.0",
                FriendlyName = "JustMockDataCollector",
                QualifiedName = "Telerik.JustMock.DataCollector.JustMockDataCollector, Telerik.JustMock.DataCollector"
            }
        };

        /// <summary>
        /// Collectors to be replaced: an existing element with this uri and the hijacked friendly
        /// name is swapped for one named by the hijacker fields. LinkedProfiler is the COM class id
        /// that IsProfilerLinked checks.
        /// </summary>
        private static HashSet<DataCollectorHijackEntry> hijackEntries = new HashSet<DataCollectorHijackEntry>
        {
            new DataCollectorHijackEntry
            {
                Uri = "datacollector://Microsoft/CodeCoverage/2.0",
                HijackedFriendlyName = "Code Coverage",
                HijackerFriendlyName = "Code Coverage Wrapper",
                HijackerQualifiedName = "Telerik.JustMock.DataCollector.CodeCoverageWrapper, Telerik.JustMock.DataCollector",
                LinkedProfiler = new Guid("{9317AE81-BCD8-47B7-AAA1-A28062E41C71}")
            }
        };

        private class DataCollectorEntry
        {
            public string Uri { get; set; }
        }

        /// <summary>
        /// Configuration stays null unless ConfigureDataCollectorEntry builds one; when it is null,
        /// no Configuration element is written for the collector.
        /// </summary>
        private class DataCollectorInsertEntry : DataCollectorEntry
        {
            public string FriendlyName { get; set; }
            public string QualifiedName { get; set; }
            public XmlDocument Configuration { get; set; }
        }

        private class DataCollectorHijackEntry : DataCollectorEntry
        {
            public string HijackedFriendlyName { get; set; }
            public string HijackerFriendlyName { get; set; }
            public string HijackerQualifiedName { get; set; }
            public Guid LinkedProfiler { get; set; }
        }

        /// <summary>
        /// Edits the input document in place and returns the same navigator parked on the root. For
        /// any request state other than Execution, the document comes back untouched. Each helper
        /// starts from MoveToRoot itself, so none depends on where the previous one left the
        /// navigator.
        /// </summary>
        public IXPathNavigable AddRunSettings(IXPathNavigable inputRunSettingDocument, IRunSettingsConfigurationInfo configurationInfo, ILogger log)
        {
            ValidateArg.NotNull(inputRunSettingDocument, nameof(inputRunSettingDocument));

            var navigator = inputRunSettingDocument.CreateNavigator();

            if (configurationInfo.RequestState == RunSettingConfigurationInfoState.Execution)
            {               
                PrependTestAdaptorPath(navigator);
                AddDataCollectors(navigator, insertEntries, configurationInfo);
                HijackDataCollectors(navigator, hijackEntries, configurationInfo);
            }

            navigator.MoveToRoot();
            return navigator;
        }

        /// <summary>
        /// Puts the JustMock data collector folder first in
        /// RunSettings/RunConfiguration/TestAdaptersPaths, creating those elements if they are
        /// absent. Example: folder C:\Bin\DataCollectors and an existing value C:\Adapters give
        /// C:\Bin\DataCollectors;C:\Adapters. An empty or missing value is replaced by the folder
        /// alone.
        /// </summary>
        private static void PrependTestAdaptorPath(XPathNavigator runSettingDocumentNavigator)
        {
            string dataCollectorPath = GetDataCollectorPath();

            // A null path from GetDataCollectorPath also fails Directory.Exists, so after a
            // registry problem this message is shown as well and the adapter paths stay unchanged.
            if (!Directory.Exists(dataCollectorPath))
            {
                MessageBox.Show(string.Format(DataCollectorPathDoesNotExistErrorMessage, dataCollectorPath));
                return;
            }

            runSettingDocumentNavigator.MoveToRoot();
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.RunSettings);
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.RunConfiguration);
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.TestAdaptersPaths);

            string testAdapterPathsValue = dataCollectorPath;

            if (!string.IsNullOrEmpty(runSettingDocumentNavigator.Value))
            {
                // AddCharAtStringEnd adds the separator only if the folder does not already end in
                // ';', which avoids an empty entry such as a;;b.
                testAdapterPathsValue = AddCharAtStringEnd(dataCollectorPath, ';');
                testAdapterPathsValue += runSettingDocumentNavigator.Value;
            }

            runSettingDocumentNavigator.SetValue(testAdapterPathsValue);
        }

        /// <summary>
        /// Appends one DataCollector element per insert entry under
        /// RunSettings/DataCollectionRunSettings/DataCollectors. The navigator stays on
        /// DataCollectors across iterations, because AppendChild writes a new last child without
        /// moving it. Existing elements with the same uri are not checked or removed.
        /// </summary>
        private static void AddDataCollectors(
            XPathNavigator runSettingDocumentNavigator,
            HashSet<DataCollectorInsertEntry> insertEntries,
            IRunSettingsConfigurationInfo configurationInfo)
        {
            ValidateArg.NotNull(runSettingDocumentNavigator, nameof(runSettingDocumentNavigator));
            ValidateArg.NotNull(insertEntries, nameof(insertEntries));

            runSettingDocumentNavigator.MoveToRoot();
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.RunSettings);
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.DataCollectionRunSettings);
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.DataCollectors);

            foreach (var dataCollectorEntry in insertEntries)
            {
                // The new element is committed to the document when this writer is closed, which
                // happens before the lookup further down searches for it.
                using (var writer = runSettingDocumentNavigator.AppendChild())
                {
                    writer.WriteStartElement(RunSettings.ElementNames.DataCollector);

                    writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.FriendlyName, dataCollectorEntry.FriendlyName);
                    writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.Uri, dataCollectorEntry.Uri);

                    // assemblyQualifiedName is optional; an entry without it gets only the
                    // friendlyName and uri attributes.
                    if (!string.IsNullOrEmpty(dataCollectorEntry.QualifiedName))
                    {
                        writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.AssemblyQualifiedName, dataCollectorEntry.QualifiedName);
                    }

                    writer.WriteFullEndElement();

                    writer.Close();
                }

                if (EqtTrace.IsInfoEnabled)
                {
                    EqtTrace.Info($"{MethodBase.GetCurrentMethod().Name}: inserted collector: friendly name: {dataCollectorEntry.FriendlyName}, uri: {dataCollectorEntry.Uri}, qualified name: {(string.IsNullOrEmpty(dataCollectorEntry.QualifiedName) ? "<n/a>" : dataCollectorEntry.QualifiedName)}");
                }

                // The configuration is computed after the element is written, so the element has
                // to be located again before the configuration can be attached.
                ConfigureDataCollectorEntry(dataCollectorEntry, configurationInfo);

                if (dataCollectorEntry.Configuration != null)
                {
                    // The lookup matches uri and friendly name ignoring case across the whole
                    // document. The returned clone can move into the new element without
                    // disturbing the DataCollectors navigator. MoveToChild then creates the
                    // Configuration element, and the configuration document's content is copied
                    // beneath it.
                    var dataCollectorNavigator = GetDataCollectorNavigator(runSettingDocumentNavigator, dataCollectorEntry.Uri, dataCollectorEntry.FriendlyName);
                    MoveToChild(dataCollectorNavigator, RunSettings.ElementNames.Configuration);

                    using (var writer = dataCollectorNavigator.AppendChild())
                    {
                        writer.WriteNode(dataCollectorEntry.Configuration.CreateNavigator(), true);
                        writer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Only the JustMock collector uri gets any configuration. If the configuration info
        /// assembly has major version 15, the debug flag goes into the JUSTMOCK_DEBUG_VIEW_ENABLED
        /// environment variable as 1 or 0, and no XML is produced. For any other major version, a
        /// document &lt;DebugWindow isDebugging="True"/&gt; (or "False", from bool.ToString) is
        /// built instead. Every other uri ends with Configuration set to null.
        /// </summary>
        static void ConfigureDataCollectorEntry(DataCollectorInsertEntry dataCollectorEntry, IRunSettingsConfigurationInfo configurationInfo)
        {
            XmlDocument configurationXmlDocument = null;

            if (string.Compare(dataCollectorEntry.Uri, "datacollector://telerik/justmockdatacollector/2.0", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                bool isDebugging = IsDebugging(configurationInfo);

                switch (configurationInfo.GetType().Assembly.GetName().Version.Major)
                {
                    case 15:
                        Environment.SetEnvironmentVariable("JUSTMOCK_DEBUG_VIEW_ENABLED", isDebugging ? "1" : "0");
                        break;

                    default:
                        var xmlDocument = new XmlDocument();
                        XPathNavigator configurationNavigator = xmlDocument.CreateNavigator();
                        // On a fresh XmlDocument, the navigator starts at the document node, so
                        // MoveToChild appends DebugWindow as the root element and leaves the
                        // navigator on it; CreateAttribute then targets that element.
                        MoveToChild(configurationNavigator, RunSettings.ElementNames.DebugWindow);
                        configurationNavigator.CreateAttribute(
                            string.Empty,
                            RunSettings.AttributeNames.DataCollector.IsDebugging,
                            string.Empty,
                            isDebugging.ToString());

                        configurationXmlDocument = xmlDocument;
                        break;
                }
            }

            dataCollectorEntry.Configuration = configurationXmlDocument;
        }

        /// <summary>
        /// Reads a non-public instance field named config from the concrete configurationInfo type
        /// by reflection. Under major version 15 its bool Debug property is used; otherwise the
        /// string form of its Mode property is compared with Debug. A missing field or property
        /// yields false, so debugging is then treated as off.
        /// </summary>
        private static bool IsDebugging(IRunSettingsConfigurationInfo configurationInfo)
        {
            var result = false;

            var configField = configurationInfo.GetType().GetField("config", BindingFlags.Instance | BindingFlags.NonPublic);
            if (configField != null)
            {
                var configInstance = configField.GetValue(configurationInfo);
                switch (configurationInfo.GetType().Assembly.GetName().Version.Major)
                {
                    case 15:
                        var debugProperty = configInstance.GetType().GetProperty("Debug", BindingFlags.Instance | BindingFlags.Public);
                        if (debugProperty != null)
                        {
                            result = (bool)debugProperty.GetValue(configInstance);
                        }

                        break;

                    default:
                        var discoveryModeProperty = configInstance.GetType().GetProperty("Mode", BindingFlags.Instance | BindingFlags.Public);
                        if (discoveryModeProperty != null)
                        {
                            result = (discoveryModeProperty.GetValue(configInstance).ToString() == "Debug");
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets an existing CLRIEInstrumentationNetCore child of the copied code coverage
        /// configuration to False. The element is not created when it is absent. Moving back to the
        /// parent leaves the caller's navigator on the Configuration element, as it was before.
        /// </summary>
        private static void AdjustSinkCollectorConfiguration(DataCollectorHijackEntry hijackEntry, XPathNavigator sinkCollectorConfigurationNavigator, IRunSettingsConfigurationInfo configurationInfo)
        {
            if (string.Compare(hijackEntry.Uri, "datacollector://Microsoft/CodeCoverage/2.0", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // VS2019+
                if (configurationInfo.GetType().Assembly.GetName().Version.Major >= 16)
                {
                    if (sinkCollectorConfigurationNavigator.MoveToChild(RunSettings.ElementNames.CLRIEInstrumentationNetCore, string.Empty))
                    {
                        sinkCollectorConfigurationNavigator.SetValue(bool.FalseString);

                        sinkCollectorConfigurationNavigator.MoveToParent();
                    }
                }
            }
        }

        /// <summary>
        /// For every hijack entry, finds the collector with the entry's uri and hijacked friendly
        /// name and appends a new DataCollector with the hijacker name and the same uri. The new
        /// collector's Configuration receives a SinkDataCollector node carrying the original's
        /// friendly name, uri, assembly qualified name, an isLinked flag and a copy of its
        /// Configuration element. The original element is then deleted. Entries with no match leave
        /// the document unchanged.
        /// </summary>
        private static void HijackDataCollectors(
            XPathNavigator runSettingDocumentNavigator,
            HashSet<DataCollectorHijackEntry> hijackEntries,
            IRunSettingsConfigurationInfo configurationInfo)
        {
            ValidateArg.NotNull(runSettingDocumentNavigator, nameof(runSettingDocumentNavigator));
            ValidateArg.NotNull(hijackEntries, nameof(hijackEntries));

            runSettingDocumentNavigator.MoveToRoot();
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.RunSettings);
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.DataCollectionRunSettings);
            MoveToChild(runSettingDocumentNavigator, RunSettings.ElementNames.DataCollectors);

            foreach (var hijackEntry in hijackEntries)
            {
                var hijackedDataCollectorNavigator = GetDataCollectorNavigator(runSettingDocumentNavigator, hijackEntry.Uri, hijackEntry.HijackedFriendlyName);

                if (hijackedDataCollectorNavigator != null)
                {
                    var hijackedDataCollectorFriendlyName = hijackedDataCollectorNavigator.GetAttribute(RunSettings.AttributeNames.DataCollector.FriendlyName, "");
                    var hijackedDataCollectorUri = hijackedDataCollectorNavigator.GetAttribute(RunSettings.AttributeNames.DataCollector.Uri, "");
                    var hijackedDataCollectorQualifiedName = hijackedDataCollectorNavigator.GetAttribute(RunSettings.AttributeNames.DataCollector.AssemblyQualifiedName, "");
                    // These are captured before the original element is deleted, since its
                    // attributes are needed afterwards for the SinkDataCollector node.
                    var isLinked = IsProfilerLinked(hijackEntry.LinkedProfiler);

                    if (EqtTrace.IsInfoEnabled)
                    {
                        EqtTrace.Info($"{MethodBase.GetCurrentMethod().Name}: hijacking data collector: friendly name: {(string.IsNullOrEmpty(hijackedDataCollectorFriendlyName) ? "<n/a>" : hijackedDataCollectorFriendlyName)}, uri: {hijackedDataCollectorUri}, qualified name: {(string.IsNullOrEmpty(hijackedDataCollectorQualifiedName) ? "<n/a>" : hijackedDataCollectorQualifiedName)}");
                    }

                    using (var writer = runSettingDocumentNavigator.AppendChild())
                    {
                        writer.WriteStartElement(RunSettings.ElementNames.DataCollector);

                        writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.FriendlyName, hijackEntry.HijackerFriendlyName);
                        writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.Uri, hijackEntry.Uri);

                        if (!string.IsNullOrEmpty(hijackEntry.HijackerQualifiedName))
                        {
                            writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.AssemblyQualifiedName, hijackEntry.HijackerQualifiedName);
                        }

                        writer.WriteFullEndElement();

                        writer.Close();
                    }

                    // The wrapper shares its uri with the original, which still precedes it in
                    // document order; the hijacker friendly name is what lets this lookup skip the
                    // original.
                    var configurationNavigator = GetDataCollectorNavigator(runSettingDocumentNavigator, hijackEntry.Uri, hijackEntry.HijackerFriendlyName);
                    MoveToChild(configurationNavigator, RunSettings.ElementNames.Configuration);

                    using (var writer = configurationNavigator.AppendChild())
                    {
                        writer.WriteStartElement(RunSettings.ElementNames.SinkDataCollector);

                        if (!string.IsNullOrEmpty(hijackedDataCollectorFriendlyName))
                        {
                            writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.FriendlyName, hijackedDataCollectorFriendlyName);
                        }

                        if (!string.IsNullOrEmpty(hijackedDataCollectorUri))
                        {
                            writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.Uri, hijackedDataCollectorUri);
                        }

                        if (!string.IsNullOrEmpty(hijackedDataCollectorQualifiedName))
                        {
                            writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.AssemblyQualifiedName, hijackedDataCollectorQualifiedName);
                        }

                        // bool.ToString gives True or False, and ToLower turns that into the
                        // lowercase true or false written to isLinked.
                        writer.WriteAttributeString(RunSettings.AttributeNames.DataCollector.IsLinked, isLinked.ToString().ToLower());

                        writer.WriteFullEndElement();

                        writer.Close();
                    }

                    // The original's configuration is copied only if it has a Configuration child.
                    // Otherwise MoveToChild returns false without moving, and no adjustment is
                    // made.
                    if (hijackedDataCollectorNavigator.MoveToChild(RunSettings.ElementNames.Configuration, string.Empty))
                    {
                        MoveToChild(configurationNavigator, RunSettings.ElementNames.SinkDataCollector);

                        using (var writer = configurationNavigator.AppendChild())
                        {
                            // WriteNode from a navigator standing on the Configuration element
                            // copies the element itself. The result is
                            // SinkDataCollector/Configuration holding the original content, which
                            // the next MoveToChild steps into.
                            writer.WriteNode(hijackedDataCollectorNavigator, true);
                            writer.Close();
                        }

                        MoveToChild(configurationNavigator, RunSettings.ElementNames.Configuration);

                        AdjustSinkCollectorConfiguration(hijackEntry, configurationNavigator, configurationInfo);

                        // Returns the original's navigator to its DataCollector element, so that
                        // the delete below removes the whole collector rather than just its
                        // Configuration.
                        hijackedDataCollectorNavigator.MoveToParent();
                    }

                    runSettingDocumentNavigator.MoveTo(hijackedDataCollectorNavigator);
                    // DeleteSelf leaves the navigator on the parent DataCollectors element, so the
                    // next entry's AppendChild still writes to the right place.
                    runSettingDocumentNavigator.DeleteSelf();
                }
            }
        }

        /// <summary>
        /// Returns a clone of the first DataCollector whose uri equals dataCollectorUri ignoring
        /// case, or null if none matches or the uri is null or empty. When a friendly name is
        /// given, a candidate with a different non-empty friendly name is skipped, but a candidate
        /// with no friendly name still matches. The XPath is absolute, so the position of the
        /// passed navigator does not matter.
        /// </summary>
        private static XPathNavigator GetDataCollectorNavigator(
            XPathNavigator runSettingDocumentNavigator,
            string dataCollectorUri,
            string dataCollectorFriendlyName = null)
        {
            ValidateArg.NotNull(runSettingDocumentNavigator, nameof(runSettingDocumentNavigator));

            if (string.IsNullOrEmpty(dataCollectorUri))
            {
                return null;
            }

            var navigator = runSettingDocumentNavigator.Select($@"/{RunSettings.ElementNames.RunSettings}/{RunSettings.ElementNames.DataCollectionRunSettings}/{RunSettings.ElementNames.DataCollectors}/{RunSettings.ElementNames.DataCollector}").GetEnumerator();
            // The as cast makes the using dispose the enumerator only when it implements
            // IDisposable; with null it does nothing.
            using (navigator as IDisposable)
            {
                while (navigator.MoveNext())
                {
                    var candidateQualityNavigator = navigator.Current as XPathNavigator;
                    if (string.Compare(dataCollectorUri, candidateQualityNavigator.GetAttribute(RunSettings.AttributeNames.DataCollector.Uri, ""), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (!string.IsNullOrEmpty(dataCollectorFriendlyName))
                        {
                            var candidateDataCollectorFriendlyName = candidateQualityNavigator.GetAttribute(
                                RunSettings.AttributeNames.DataCollector.FriendlyName,
                                "");

                            if (!string.IsNullOrEmpty(candidateDataCollectorFriendlyName) &&
                                string.Compare(dataCollectorFriendlyName, candidateDataCollectorFriendlyName, StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                continue;
                            }
                        }

                        return candidateQualityNavigator.Clone();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Moves to the first child element with this name in the empty namespace, appending one
        /// first if none exists. Either way the navigator ends on the child, so callers can walk a
        /// path and build it in one pass.
        /// </summary>
        private static void MoveToChild(XPathNavigator navigator, string childName)
        {
            if (!navigator.MoveToChild(childName, ""))
            {
                navigator.AppendChildElement(null, childName, null, null);
                navigator.MoveToChild(childName, "");
            }
        }

        /// <summary>
        /// Reads BinaryPath from the JustMock key under HKEY_LOCAL_MACHINE and appends
        /// DataCollectors, so C:\Bin becomes C:\Bin\DataCollectors. A missing key, an empty value
        /// or any exception, including a non-string value failing the cast, shows a message box and
        /// returns null.
        /// </summary>
        private static string GetDataCollectorPath()
        {
            try
            {
                string installationPath = null;
                using (RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(JustMock.Registry.KeyName))
                {
                    if (regKey != null)
                    {
                        installationPath = (string)regKey.GetValue(JustMock.Registry.BinaryPathValueName);
                    }
                }

                if (string.IsNullOrEmpty(installationPath))
                {
                    MessageBox.Show(MissingInstallationPathErrorMessage);
                    return null;
                }

                return Path.Combine(installationPath, JustMock.DataCollectorsDirectory);
            }
            catch
            {
                MessageBox.Show(MissingInstallationPathErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Appends character unless str already ends with it, and returns null or empty input as
        /// is. Example: with ';' the string a becomes a; while a; stays a;.
        /// </summary>
        private static string AddCharAtStringEnd(string str, char character)
        {
            if (!string.IsNullOrEmpty(str) && str[str.Length - 1] != character)
            {
                str += character;
            }

            return str;
        }

        /// <summary>
        /// Looks under HKEY_CLASSES_ROOT\CLSID\{guid}\InprocServer32 for a JustMockHijackee value;
        /// the B format supplies the braces. Only a non-empty string value counts as linked, so a
        /// missing key, a missing value or a non-string value all give false.
        /// </summary>
        private static bool IsProfilerLinked(Guid profilerGuid)
        {
            const string JustMockDataCollectorProfilerHijackeeValueName = "JustMockHijackee";
            using (RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey($@"CLSID\{profilerGuid.ToString("B")}\InprocServer32"))
            {
                if (regKey != null)
                {
                    return !string.IsNullOrEmpty(regKey.GetValue(JustMockDataCollectorProfilerHijackeeValueName) as string);
                }
            }
            return false;
        }
    }
}
