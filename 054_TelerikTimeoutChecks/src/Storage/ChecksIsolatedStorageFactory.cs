/*
 * Builds the storage root object. A fresh instance is created to learn the storage path; if that
 * file exists in the user's domain isolated store, it is deserialized and returned instead, and
 * otherwise the empty instance is returned.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Telerik.TimeoutChecks.Exceptions;
using Telerik.TimeoutChecks.Models;

namespace Telerik.TimeoutChecks.Storage
{
    public class ChecksIsolatedStorageFactory<T, TCheck> where T : ChecksIsolatedStorage<T, TCheck>, new() where TCheck : Check
    {
        public static T CreateInstance()
        {
            // This instance is needed even when the file exists, because StoragePath is an
            // instance property.
            var instance = new T();

            var fileToDeserialize = instance.StoragePath;

            var xmlSerializer = new XmlSerializer(typeof(T));

            try
            {
                using (var storageFile = IsolatedStorageFile.GetUserStoreForDomain())
                {
                    if (storageFile.FileExists(fileToDeserialize))
                    {
                        using (var objectFile = new IsolatedStorageFileStream(fileToDeserialize, FileMode.Open, FileAccess.Read, storageFile))
                        {
                            return (T)xmlSerializer.Deserialize(objectFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any I/O or XML error, including a malformed file, surfaces as
                // TrackingElementsException rather than an empty list.
                throw new TrackingElementsException(ex.Message, ex.InnerException);
            }

            return instance;
        }
    }
}
