/*
 * Loads and saves objects of type T as files on disk. Loading reads the file text once and tries
 * three forms in order: plain JSON of T, then JSON of a StorageDocument<T> whose Data is returned,
 * and last the XML store. Each JSON attempt uses the serializer service first and Json.NET's
 * default settings second. Saving writes the service's JSON, and Export joins several objects into
 * one JSON document under an "Items" array, reusing files already on disk where they exist.
 */
using ArtOfTest.Common.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Interfaces.Serialization;

namespace ArtOfTest.Common.Design
{
    public class FileHandler<T> : FileHandlerBase<T>
    {
        /// <summary>
        /// Each handler holds its own SerializerService, and every JSON read and write here tries
        /// it first.
        /// </summary>
        private ISerializerService _serializer = new SerializerService();

        public FileHandler()
        {
        }

        /// <summary>
        /// Same as the two-argument load with autoLoadTypes set to false.
        /// </summary>
        public T LoadFromDisk(string pathToFile)
        {
            return LoadFromDisk(pathToFile, false);
        }

        /// <summary>
        /// Loads the serialized data from the disk and deserializes it in a
        /// object of type <b>T</b>
        /// </summary>
        /// <param name="pathToFile">file path</param>
        /// <returns>Serialized Object T</returns>
        public override T LoadFromDisk(string pathToFile, bool autoLoadTypes)
        {
            T deserializedObject;
            string fullPath = Path.GetFullPath(pathToFile);
            // Read errors, such as a missing file, happen outside the try and reach the caller.
            string rawFileText = File.ReadAllText(fullPath);

            try
            {
                deserializedObject = LoadFromJSON<T>(rawFileText, autoLoadTypes);
            }
            catch (JsonException ex)
            {
                // The first parse failure is logged even when a later format then succeeds.
                TraceInfo.TestStudio.ReportException(ex);
                try
                {
                    deserializedObject = LoadFromJSON<StorageDocument<T>>(rawFileText, autoLoadTypes).Data;
                }
                catch (JsonException)
                {

                    // Reached only when both JSON forms throw JsonException; other exception types
                    // propagate to the caller instead.
                    deserializedObject = LoadFromXml(fullPath);
                }
            }

            return deserializedObject;
        }

        private U LoadFromJSON<U>(string rawFileText, bool autoLoadTypes)
        {
            try
            {
                return _serializer.DeserializeFromJSON<U>(rawFileText, autoLoadTypes);
            }
            catch
            {
                // Any failure of the service, not only a JSON one, is retried with JsonConvert's
                // default settings. Only an exception from this retry leaves the method.
                return JsonConvert.DeserializeObject<U>(rawFileText);
            }
        }

        private T LoadFromXml(string normalizedPath)
        {
            if (typeof(IXmlPersistable).IsAssignableFrom(typeof(T)))
            {
                // The XML store receives the Loader's indexed data contract types as known types.
                // Any T not assignable to IXmlPersistable ends in the ApplicationException below.
                return (T)(object)XmlStore.ReadFromFile<IXmlPersistable>(normalizedPath, Loader.LoadedTypes);
            }
            else
            {
                throw new ApplicationException(string.Format("Cannot deserialize {0} from XML format.", typeof(T).Name));
            }
        }

        /// <summary>
        /// Serializes the given object of type <b>T</b> to JSON and saves it to the disk.
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <param name="data">object to save</param>
        /// <returns> filePath; null if operation was unsuccessful</returns>
        public string SaveToDisk(string filePath, T data)
        {
            try
            {
                var jsonText = _serializer.SerializeToJSON(data);
                File.WriteAllText(filePath, jsonText);
                return filePath;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as a null return instead of an exception.
                TraceInfo.Error.ReportException(ex, "Error saving file in JSON format.");

                return null;
            }
        }

        public string Export(string filePath, Dictionary<T, string> objectsWithPaths)
        {
            if (objectsWithPaths != null)
            {
                try
                {
                    // FileMode.Create replaces any existing file at filePath.
                    using (FileStream fileStream = File.Open(filePath, FileMode.Create))
                    {
                        using (StreamWriter textWriter = new StreamWriter(fileStream))
                        {
                            textWriter.WriteLine("{\"Items\" : [");

                            int currentIndex = 0;
                            foreach (KeyValuePair<T, string> entry in objectsWithPaths)
                            {
                                // When the path stored for an object names an existing file, its
                                // lines are copied unchanged instead of serializing the object
                                // again.
                                if (File.Exists(entry.Value))
                                {
                                    using (var fileReader = new StreamReader(entry.Value))
                                    {
                                        string line = null;

                                        while ((line = fileReader.ReadLine()) != null)
                                        {
                                            textWriter.WriteLine(line);
                                        }
                                    }
                                }
                                else
                                {
                                    string serializedText = _serializer.SerializeToJSON(entry.Key);

                                    textWriter.Write(serializedText);
                                }

                                // Writes a separator after every entry but the last. With three
                                // entries, commas follow indexes 0 and 1; an empty dictionary
                                // yields an empty Items array.
                                if (currentIndex < objectsWithPaths.Count - 1)
                                {
                                    textWriter.WriteLine(",");
                                }

                                currentIndex++;
                            }

                            textWriter.WriteLine("]}");
                        }
                    }

                    return filePath;
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex);

                    return null;
                }
            }
            else
            {
                // A null dictionary writes no file.
                return null;
            }
        }
    }
}
