/*
 * Base for the serialized root object that holds the checks list. A derived type supplies the
 * isolated-storage file path, and SaveObjectState writes the whole object there as XML, replacing
 * any earlier file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Telerik.TimeoutChecks.Exceptions;
using Telerik.TimeoutChecks.Models;

namespace Telerik.TimeoutChecks.Storage
{
    public abstract class ChecksIsolatedStorage<T, TCheck> where T : class, new() where TCheck : Check
    {
        public ChecksIsolatedStorage()
        {
            this.Checks = new List<TCheck>();
        }

        /// <summary>
        /// Each check is written as a repeated Check element directly under the root, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("Check")]
        public List<TCheck> Checks { get; set; }

        public abstract string StoragePath { get; }

        public void SaveObjectState()
        {
            try
            {
                // Uses T, the concrete root type, which matches the serializer the factory uses to
                // read the file back.
                var xmlSerializer = new XmlSerializer(typeof(T));

                using (var storageFile = IsolatedStorageFile.GetUserStoreForDomain())
                {
                    using (var objectFile = new IsolatedStorageFileStream(this.StoragePath, FileMode.Create, FileAccess.Write, storageFile))
                    {
                        xmlSerializer.Serialize(objectFile, this);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TrackingElementsException(ex.Message, ex.InnerException);
            }
        }
    }
}
