/*
 * Loads, converts, exposes and saves a test's profiler results file, which holds configurations,
 * per-plugin samples, server-enumerated performance counter samples and test steps. Load reads
 * JSON and falls back to XML. It decodes the escaped type-name keys into dictionaries and accepts
 * the file only when the metadata's owner test ID matches. Older files keep their data as byte
 * blobs keyed by type name; the Configurations getter and EnsureLegacyStreamAreConverted turn
 * these into typed objects the first time they are read, and then clear the blobs. The high-level
 * getters cache HTTP traffic, pipeline events and steps on first access. Steps are built from
 * pipeline and HTTP events when none were stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.Profiler.HttpTrafficProfiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.PipelineProfiler;
using ArtOfTest.WebAii.Messaging.Http;
using Newtonsoft.Json;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestStudio.Interfaces.Profiler;
using Telerik.TestStudio.Interfaces.Serialization;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.Storage
{
   public class ProfilerResultsFile
   {
      #region Low level member vars

      /// <summary>
      /// Legacy serialized configurations keyed by type name; the Configurations getter turns them
      /// into objects once, while _configurations is still null, and then empties this dictionary.
      /// </summary>
      private Dictionary<string, byte[]> _configurationStreams = new Dictionary<string, byte[]>();
      /// <summary>
      /// Legacy serialized samples keyed by type name, or by a backslash-separated component name
      /// and server name; EnsureLegacyStreamAreConverted drains them once.
      /// </summary>
      private Dictionary<string, byte[]> _sampleStreams = new Dictionary<string, byte[]>();

      private string _strFilePath;

      /// <summary>
      /// Null means not yet loaded or converted, and the lazy getters use that as their trigger;
      /// once set, this dictionary is what Save writes out.
      /// </summary>
      private Dictionary<Type, IResultFileStoredConfiguration> _configurations;
      /// <summary>
      /// Null triggers legacy conversion in EnsureLegacyStreamAreConverted, which also resets
      /// _steps and _serverEnumeratedSamples, so Load must assign this after those fields.
      /// </summary>
      private Dictionary<Type, IProfilerPluginConfigurationSettings> _samples;

      /// <summary>
      /// Performance data keyed by plugin type plus server name; filled by Load, by legacy
      /// conversion or by SetPerformanceData.
      /// </summary>
      private Dictionary<ServerPluginIdentifier, IProfilerPluginConfigurationSettings>
         _serverEnumeratedSamples;

      #endregion

      #region High level member vars

      /// <summary>
      /// Caches for the getters below; each is filled on first read and not refreshed afterwards.
      /// </summary>
      private ProfilerMetadataConfigurationSet _metadataConfigurationSet;
      private ProfilerResultsMetadata _metadata;
      private List<ProfilerTestStep> _steps;

      private HttpTrafficProfilerConfiguration _httpTrafficProfilerConfiguration;
      private HttpTrafficProfilerConfigurationSettings _httpTrafficEvents;
      private PipelineConfigurationSettings _pipelineEvents;

      #endregion

      /// <summary>
      /// Returns a new SerializerService on every access, so no serializer state is shared between
      /// Load and Save.
      /// </summary>
      private static ISerializerService _serializer
      {
         get
         {
            return new SerializerService();
         }
      }

      /// <summary>
      /// This is used internally to load the results file 
      /// </summary>
      /// <param name="testGuid">this is checked to make sure the new loaded file will be valid for the given test</param>
      /// <param name="loadedResultObj">improves performance by avoiding the need to read a file</param>
      public static ProfilerResultsFile Load(Guid testGuid, string strFilePath, ResultsFileXmlRoot loadedResultObj = null)
      {
         // Either the caller's already-parsed root or the result of parsing the file at
         // strFilePath.
         ResultsFileXmlRoot resultsRoot;

         if (loadedResultObj != null)
         {
            resultsRoot = loadedResultObj;
         }
         else
         {
            if (!File.Exists(strFilePath))
            {
               TraceInfo.Error.WriteLine("File does not exist (\"{0}\")!", strFilePath);
               return null;
            }

            try
            {
               // JSON is tried first; a JsonReaderException sends the same path to the XML reader
               // instead.
               string json = File.ReadAllText(Path.GetFullPath(strFilePath));
               resultsRoot = _serializer.DeserializeFromJSON<ResultsFileXmlRoot>(json);
            }
            catch (JsonReaderException)
            {
               // The file wasn't valid JSON so let's try to parse it as XML
               GeneralUtilities.ReadXmlFile(strFilePath, out resultsRoot);
            }
         }

         // The legacy streams are carried over so that the lazy getters can still convert them
         // when the typed dictionaries below stay null.
         ProfilerResultsFile results = new ProfilerResultsFile { _strFilePath = strFilePath,_configurationStreams = resultsRoot.ConfigurationStreams, _sampleStreams = resultsRoot.SampleStreams, _steps = resultsRoot.Steps };

         if (resultsRoot.ServerEnumeratedSamples!=null)
         {
            // Save escapes dots in keys as %2E, so they are turned back here before the identifier
            // is rebuilt.
            results._serverEnumeratedSamples = resultsRoot.ServerEnumeratedSamples.ToDictionary(
               kvp =>
               new ServerPluginIdentifier(kvp.Key.Replace("%2E", ".")),
               kvp => kvp.Value);
         }
         if (resultsRoot.Samples != null)
         {
            // Decoded keys are assembly-qualified or full type names resolved with Type.GetType; a
            // name that does not resolve gives a null key.
            results._samples = resultsRoot.Samples.ToDictionary(
               kvp =>
                  Type.GetType(kvp.Key.Replace("%2E", ".")),
               kvp => kvp.Value);
         }
         if (resultsRoot.Configurations != null)
         {
            // When the file has no typed configurations, _configurations stays null and the
            // Metadata check below falls back to converting the legacy configuration streams.
            results._configurations = resultsRoot.Configurations.ToDictionary(
               kvp => Type.GetType(kvp.Key.Replace("%2E", ".")),
               kvp => kvp.Value);
         }

         // Reading Metadata here forces the configuration lookup, so a file with no metadata in
         // any form is rejected with null rather than returned half-usable.
         if (results.Metadata == null)
         {
            TraceInfo.Error.WriteLine("Test \"{0}\" will not be loaded because no metadata was deserialized", strFilePath);
            return null;
         }

         // Guards against attaching another test's results: a file whose owner test ID differs
         // from testGuid is refused with null.
         if (testGuid != results.Metadata._ownerTestId)
         {
            TraceInfo.Error.WriteLine("Test \"{0}\" will not be loaded (test ID \"{1}\" doesn't match results metadata owner ID \"{2}\").", strFilePath, testGuid, results.Metadata._ownerTestId);
            return null;
         }

         return results;
      }

      /// <summary>
      /// With no argument the file is written back to the path it was loaded from.
      /// </summary>
      public void Save(string strNewFilePath = null)
      {
         if (strNewFilePath == null)
         {
            strNewFilePath = _strFilePath;
         }

         // Reading Steps may generate steps from pipeline and HTTP events when none were stored,
         // so the total below also covers generated steps.
         List<ProfilerTestStep> steps = Steps;
         ProfilerResultsMetadata metadata = Metadata;
         // Metadata is updated and stored back through its setter before the root object is built,
         // so the written configurations carry the new path and total. For example, steps of 1.2 s
         // and 0.8 s give a _totalTime of 2.0 s.
         if (metadata != null)
         {
            metadata._strFilePath = strNewFilePath;
            metadata._totalTime = steps.Sum(s => s._totalTime);
            Metadata = metadata;
         }

         // Dictionary keys are written as type full names, or as the identifier's ToString, with
         // every dot replaced by %2E, which Load reverses.
         ResultsFileXmlRoot profResAsXml = new ResultsFileXmlRoot
         {
            Samples = _samples.ToDictionary(kvp => kvp.Key.FullName.Replace(".", "%2E"), kvp =>kvp.Value),
            Configurations = _configurations.ToDictionary(kvp => kvp.Key.FullName.Replace(".", "%2E"), kvp => kvp.Value),
            ServerEnumeratedSamples = ServerEnumeratedSamples.ToDictionary(kvp=>kvp.Key.ToString().Replace(".","%2E"),kvp=>kvp.Value),
            Steps = _steps

         };
     
         // Write and serialization failures are reported to the trace and swallowed, so callers
         // get no exception and no sign of failure.
         try
         {
            // Serialize the report and save it to the specified file
            string json = _serializer.SerializeToJSON(profResAsXml);
            File.WriteAllText(strNewFilePath, json);
            TraceInfo.Performance.WriteLine("Profiler results saved to \"{0}\".", strNewFilePath);
         }
         catch (Exception ex)
         {
            TraceInfo.Performance.ReportException(ex, "Error writing out the profiling results.");
         }
      }

      #region Low Level Data Access

      public string FilePath
      {
         get { return _strFilePath; }
      }

      /// <summary>
      /// Converts the legacy configuration streams on first access. Unresolvable type names are
      /// skipped, except the bare ProfilerMetadataConfigurationSet name, which is mapped to that
      /// type.
      /// </summary>
      private Dictionary<Type, IResultFileStoredConfiguration> Configurations
      {
         get
         {
            if (_configurations == null)
            {
               _configurations = new Dictionary<Type, IResultFileStoredConfiguration>();

               if (_configurationStreams == null)
               {
                  _configurationStreams = new Dictionary<string, byte[]>();
                  TraceInfo.Error.WriteLine("Error initializing profilerresultsfile");
               }

               // _configurations was just created empty, so this only checks that there are
               // streams to convert.
               if (_configurationStreams.Count > _configurations.Count)
               {
                  foreach (KeyValuePair<string, byte[]> kvp in _configurationStreams)
                  {
                     Type t = Type.GetType(kvp.Key);
                     if (null == t)
                     {
                        //Workaround bug where this name is not fully qualified in the streams dictionary
                        if (kvp.Key == "ProfilerMetadataConfigurationSet")
                        {
                           t = typeof (ProfilerMetadataConfigurationSet);
                        }
                        else
                        {
                           continue;
                        }
                     }

                     // An entry whose bytes do not deserialize to an
                     // IResultFileStoredConfiguration is still stored, with a null value.
                     _configurations[t] = GeneralUtilities.SerializeFromBytes(kvp.Value) as IResultFileStoredConfiguration;
                  }
               }

               // Clearing the streams, with _configurations now non-null, makes this conversion
               // run only once.
               _configurationStreams.Clear();
            }

            return _configurations;
         }
      }

      public Dictionary<Type, IProfilerPluginConfigurationSettings> Samples
      {
         get
         {
            EnsureLegacyStreamAreConverted();
            return _samples;
         }
      }

      /// <summary>
      /// Turns legacy sample streams into typed samples, server samples and steps the first time
      /// any of these are read. A non-null _samples means this was already done or the file held
      /// typed samples.
      /// </summary>
      private void EnsureLegacyStreamAreConverted()
      {
         if (_samples == null)
         {
            // _samples is set before the loop, so the nested use of ServerEnumeratedSamples below
            // calls back here and returns at once instead of recursing.
            _samples = new Dictionary<Type, IProfilerPluginConfigurationSettings>();
            _steps = new List<ProfilerTestStep>();
            _serverEnumeratedSamples = new Dictionary<ServerPluginIdentifier, IProfilerPluginConfigurationSettings>();

            if (_sampleStreams.Count > _samples.Count)
            {
               foreach (KeyValuePair<string, byte[]> kvp in _sampleStreams)
               {
                  Type t = Type.GetType(kvp.Key);
                  object data = GeneralUtilities.SerializeFromBytes(kvp.Value);
                  if (null == t)
                  {
                     
                     // A key with no resolvable type is treated as "component full name\server
                     // name". Only the performance counter component is recognised, and its
                     // counter dictionary is wrapped for that server.
                     string[] serverSample = kvp.Key.Split(new string[] { "\\" });
                     if (serverSample.Length >= 1 && serverSample[0] == typeof(PerformanceCounterProfilerComponent).FullName)
                     {
                        ServerEnumeratedSamples[
                           new ServerPluginIdentifier
                              {
                                 PluginType = typeof(PerformanceCounterProfilerComponent).FullName,
                                 ServerName = serverSample[1]
                              }] = new PerformanceCounterConfigurationSettings(data as Dictionary<string, SampledPerformanceObject>);
                     }
                     else
                     {
                        TraceInfo.Error.WriteLine("Unknown item pulled out of legacy profile result file");
                     }
                     
                     continue;
                  }

                  // The payload type is found by trial casts: HTTP event lists, pipeline event
                  // lists, counter dictionaries and step lists each map to their own holder, and
                  // anything else is only traced.
                  List<HttpTrafficEvent> evs = data as List<HttpTrafficEvent>;
                  List<ProfilerPipelineEvent> pevs = data as List<ProfilerPipelineEvent>;
                  Dictionary<string, SampledPerformanceObject> counters = data as Dictionary<string, SampledPerformanceObject>;
                  List<ProfilerTestStep> steps = data as List<ProfilerTestStep>;
               
                  if (evs != null)
                  {
                     _samples[t] = new HttpTrafficProfilerConfigurationSettings(data as List<HttpTrafficEvent>);
                  }
                  else if (pevs != null)
                  {
                     _samples[t] = new PipelineConfigurationSettings(data as List<ProfilerPipelineEvent>);
                  }
                  else if (counters != null)
                  {
                     _samples[t] = new PerformanceCounterConfigurationSettings(data as Dictionary<string, SampledPerformanceObject>);
                  }
                  else if (steps != null)
                  {
                     // A stored step list replaces the empty list set above rather than being kept
                     // as a sample.
                     _steps = steps;
                  }
                  else
                  {
                     TraceInfo.Error.WriteLine("Unknown item pulled out of legacy profile result file");
                  }
               }
            }

            // Emptying the streams keeps a later call from converting them again.
            _sampleStreams.Clear();
         }
      }

      /// <summary>
      /// Ensures legacy conversion has run first, then never returns null.
      /// </summary>
      private Dictionary<ServerPluginIdentifier, IProfilerPluginConfigurationSettings> ServerEnumeratedSamples
      {
         get
         {
            EnsureLegacyStreamAreConverted();
            if (_serverEnumeratedSamples == null)
            {
               _serverEnumeratedSamples = new Dictionary<ServerPluginIdentifier, IProfilerPluginConfigurationSettings>();
            }
            return _serverEnumeratedSamples;
         }

      }


      /// <summary>
      /// Stores one server's component data under (serverName, plugin type) and replaces any entry
      /// already stored for that pair. The key of componentTypeToComponentData is the plugin type
      /// name.
      /// </summary>
      public void SetPerformanceData(string serverName, KeyValuePair<string, IProfilerPluginConfigurationSettings> componentTypeToComponentData)
      {
         var existingSample = ServerEnumeratedSamples.FirstOrDefault(
            sample => sample.Key.ServerName == serverName && sample.Key.PluginType == componentTypeToComponentData.Key);

         // FirstOrDefault returns a default pair when nothing matches, and its null Key marks "no
         // existing entry".
         if (existingSample.Key == null)
         {
            ServerEnumeratedSamples[new ServerPluginIdentifier
               {PluginType = componentTypeToComponentData.Key, ServerName = serverName}] = componentTypeToComponentData.Value;
         }
         else
         {
            // Reusing the stored key object makes this a replacement of that entry rather than a
            // second entry for the same server and plugin.
            ServerEnumeratedSamples[existingSample.Key] = componentTypeToComponentData.Value;
         }

      }
      /// <summary>
      /// Returns performance counter data keyed by server name, picking only entries whose plugin
      /// type is the performance counter component. A value of another settings type comes back as
      /// null.
      /// </summary>
      public Dictionary<string, PerformanceCounterConfigurationSettings> GetPeformanceData()
      {
         var result = new Dictionary<string, PerformanceCounterConfigurationSettings>();
         foreach (var serverComponentData in ServerEnumeratedSamples)
         {
            if (serverComponentData.Key.PluginType == typeof (PerformanceCounterProfilerComponent).FullName)
            {
               result[serverComponentData.Key.ServerName] = serverComponentData.Value as PerformanceCounterConfigurationSettings;
            }
         }
         return result;
      }

      /// <summary>
      /// Falls back to a new, empty set when none is stored. That default is cached but only goes
      /// into Configurations when assigned through the setter.
      /// </summary>
      public ProfilerMetadataConfigurationSet MetadataConfigurationSet
      {
         get
         {
            if (_metadataConfigurationSet == null)
            {
               if (Configurations.ContainsKey(typeof(ProfilerMetadataConfigurationSet)))
               {
                  _metadataConfigurationSet = Configurations[typeof (ProfilerMetadataConfigurationSet)] as ProfilerMetadataConfigurationSet;
               }
               else
               {
                  _metadataConfigurationSet = new ProfilerMetadataConfigurationSet();
               }
            }

            return _metadataConfigurationSet;
         }
         set
         {
            _metadataConfigurationSet = value;
            Configurations[typeof(ProfilerMetadataConfigurationSet)] = value;
         }
      }

      /// <summary>
      /// Looks for metadata stored directly in Configurations first, then falls back to the
      /// metadata inside the metadata configuration set.
      /// </summary>
      public ProfilerResultsMetadata Metadata
      {
         get
         {
            if (_metadata == null)
            {
               if (Configurations.ContainsKey(typeof(ProfilerResultsMetadata)))
               {
                  _metadata = Configurations[typeof(ProfilerResultsMetadata)] as ProfilerResultsMetadata;
               }
               else if (MetadataConfigurationSet != null)
               {
                  _metadata = MetadataConfigurationSet.Metadata;
               }
            }

            return _metadata;
         }
         set
         {
            _metadata = value;
            // Writing through Configurations is what makes the value part of what Save serializes.
            Configurations[typeof(ProfilerResultsMetadata)] = value;
         }
      }

      #endregion

      #region High Level Data Access

      #region Test Steps

      /// <summary>
      /// When no steps were stored or converted, they are generated from pipeline and HTTP events
      /// and cached in _steps, so Save writes them out.
      /// </summary>
      public List<ProfilerTestStep> Steps
      {
         get
         {
            EnsureLegacyStreamAreConverted();
            if (_steps.Count == 0) 
            {
               _steps = GenerateTestSteps(PipelineEvents, HttpTrafficEvents);
            }

            return _steps;
         }
      }

      #endregion

      #region Http Traffic

      /// <summary>
      /// Reads the HTTP traffic plugin's configuration from the metadata set's client plugin
      /// configurations by component Id. A missing or differently typed entry is replaced by a
      /// default configuration and traced.
      /// </summary>
      public HttpTrafficProfilerConfiguration HttpTrafficProfilerConfiguration
      {
         get
         {
            if (_httpTrafficProfilerConfiguration == null)
            {
               IProfilerPluginConfigurationInitialization configuration;
               MetadataConfigurationSet.ClientPluginConfigurations.TryGetValue(HttpTrafficProfilerComponent.Id, out configuration);
               _httpTrafficProfilerConfiguration = configuration as HttpTrafficProfilerConfiguration;
               if (_httpTrafficProfilerConfiguration == null)
               {
                  _httpTrafficProfilerConfiguration = new HttpTrafficProfilerConfiguration();
                  TraceInfo.TestStudio.WriteLine("Error loading HttpTrafficProfilerConfiguration from tsperf file, defaulting configuration");
               }
            }
            return _httpTrafficProfilerConfiguration;
         }
      }

      /// <summary>
      /// Returns the HTTP traffic samples, or an empty default when absent. It is built once and
      /// cached.
      /// </summary>
      public HttpTrafficProfilerConfigurationSettings HttpTrafficEvents
      {
         get
         {
            EnsureLegacyStreamAreConverted();
            if (_httpTrafficEvents == null)
            {
               if (Samples.ContainsKey(typeof (HttpTrafficProfilerComponent)))
               {
                  _httpTrafficEvents = Samples[typeof (HttpTrafficProfilerComponent)] as HttpTrafficProfilerConfigurationSettings;
               }
               if (_httpTrafficEvents == null)
               {
                  _httpTrafficEvents = new HttpTrafficProfilerConfigurationSettings();
                  TraceInfo.TestStudio.WriteLine("Error loading HttpTrafficProfilerConfigurationSettings from results file, defaulting");
               }
               // When external traffic is excluded, events whose request is null or does not
               // contain the metadata's server string are removed. For a server value of "host1",
               // a request to another host is dropped. The list is changed in place, so the same
               // object held in Samples, and therefore in a later Save, is filtered too.
               if (_httpTrafficEvents!=null && HttpTrafficProfilerConfiguration._bExcludeTrafficFromExternalServers)
               {
                  _httpTrafficEvents.RemoveAll(p=>p._strRequest==null|| ! p._strRequest.Contains(Metadata._strServer));
               }
            }
            return _httpTrafficEvents;
         }
      }

      #endregion

      #region Pipeline Events

      /// <summary>
      /// Returns null when no pipeline samples are stored; GenerateTestSteps treats null as an
      /// empty sequence.
      /// </summary>
      public PipelineConfigurationSettings PipelineEvents
      {
         get
         {
            EnsureLegacyStreamAreConverted();
            if (_pipelineEvents == null && Samples.ContainsKey(typeof (PipelineProfilerComponent)))
            {
               _pipelineEvents = Samples[typeof (PipelineProfilerComponent)] as PipelineConfigurationSettings;
            }

            return _pipelineEvents;
         }
      }

      /// <summary>
      /// Generate test steps from Pipeline and Http traffic events
      /// Must be stateless
      /// </summary>
      public static List<ProfilerTestStep> GenerateTestSteps(IEnumerable<ProfilerPipelineEvent> pipelineEvents, IEnumerable<HttpTrafficEvent> httpTrafficEvents)
      {
         // Null inputs become empty sequences, so a file without pipeline or HTTP data yields an
         // empty step list.
         if (pipelineEvents == null)
         {
            pipelineEvents = Enumerable.Empty<ProfilerPipelineEvent>();
         }

         if (httpTrafficEvents == null)
         {
            httpTrafficEvents = Enumerable.Empty<HttpTrafficEvent>();
         }
         
         // One step is produced per StepBegin event. Each lookup below takes the first matching
         // event in list order, so the result assumes each category is in time order.
         var categorizedData = ProfilerPipelineEvent.GroupByType(pipelineEvents);
         return
            categorizedData[PipelineEventType.StepBegin].ConvertAll(beginEvent =>
               {
                  /*This function may be slow*/
                  ProfilerPipelineEvent stepEnd = categorizedData[PipelineEventType.StepEnd].FirstOrDefault(p => p._timestamp > beginEvent._timestamp);
                  // The timed window starts at the first BrowserActionBegin inside the step,
                  // between its begin and its StepEnd, or at the StepBegin itself when there is
                  // none.
                  ProfilerPipelineEvent startTiming = categorizedData[PipelineEventType.BrowserActionBegin].FirstOrDefault(p => p._timestamp > beginEvent._timestamp && (stepEnd == null || p._timestamp < stepEnd._timestamp));
                  if (startTiming == null)
                  {
                     startTiming = beginEvent;
                  }
                  ProfilerPipelineEvent nextStep = categorizedData[PipelineEventType.StepBegin].FirstOrDefault(p => p._timestamp > beginEvent._timestamp);
                  // The window ends at the first WaitForAllElementsPerformed after StepEnd and no
                  // later than the next StepBegin. Failing that, it ends at a BrowserIsReady
                  // inside the step, then at StepEnd, and last at the start itself, which gives
                  // zero duration.
                  ProfilerPipelineEvent stopTiming =
                     categorizedData[PipelineEventType.WaitForAllElementsPerformed].FirstOrDefault(
                        p => (stepEnd == null || p._timestamp > stepEnd._timestamp) && (nextStep == null || p._timestamp <= nextStep._timestamp));
                  if (stopTiming == null)
                  {
                     stopTiming = categorizedData[PipelineEventType.BrowserIsReady].FirstOrDefault(p => p._timestamp > startTiming._timestamp && (stepEnd == null || p._timestamp < stepEnd._timestamp));
                     if (stopTiming == null)
                     {
                        if (stepEnd != null)
                        {
                           stopTiming = stepEnd;
                        }
                        else
                        {
                           stopTiming = startTiming;
                        }
                     }
                  }

                  // Example: StepBegin at 0 s, BrowserActionBegin at 1 s, StepEnd at 3 s,
                  // WaitForAllElementsPerformed at 5 s and the next StepBegin at 6 s give a window
                  // of 1 to 5 s and a total of 4 s. If HTTP time in that window is 1.5 s, client
                  // time is 2.5 s.
                  TimeSpan overallStepTime = stopTiming._timestamp.Subtract(startTiming._timestamp);
                  TimeSpan serverExecTime = HttpTrafficEvent.CalculateTotalHttpTime(httpTrafficEvents, startTiming._timestamp, stopTiming._timestamp);
                  TimeSpan clientExecTime = overallStepTime - serverExecTime;

                  // Data size and HTTP error count use the same start and stop window as the
                  // timings, so each step only counts traffic inside its own window.
                  return new ProfilerTestStep
                     {
                        _iStepNumber = beginEvent._iStepNumber,
                        _strStepText = beginEvent._description,
                        _totalTime = overallStepTime,
                        _clientTime = clientExecTime,
                        _serverTime = serverExecTime,
                        _startTime = startTiming._timestamp,
                        _stopTime = stopTiming._timestamp,
                        _ulDataSize = HttpTrafficEvent.CalculateTotalReceivedDataSize(httpTrafficEvents, startTiming._timestamp, stopTiming._timestamp),
                        _stepHashCode = beginEvent._hashCode,
                        _inError = beginEvent._inError,
                        _iHttpErrorCount = HttpTrafficEvent.CalculateErrorCount(httpTrafficEvents, startTiming._timestamp, stopTiming._timestamp)
                     };
               });
      }

      #endregion

      #endregion
   }
}
