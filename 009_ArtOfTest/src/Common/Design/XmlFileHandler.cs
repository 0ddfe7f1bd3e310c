/*
 * Converts a dictionary of objects into an XML file in two passes: it first exports them as JSON
 * to a temporary file through FileHandler<T>, then streams that JSON through the framework's
 * JSON-to-XML reader and copies the element, attribute and text nodes into an indented XML
 * document. Export returns the output path, or null after reporting any exception, and tries to
 * delete the temporary file in either case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Xml;
using static ArtOfTest.Common.TraceInfo;
namespace ArtOfTest.Common.Design
{
    internal class XmlFileHandler<T>
    {
        #region Public Interface

        public string Export(string filePath, Dictionary<T, string> objectsWithPaths)
        {
            string tmpFileName = null;

            try
            {

                // Both paths come from filePath with its extension swapped, so "results/run.dat"
                // yields "results/run.xml" here and "results/run.jsonTmp" for the temporary file.
                string outPath = Path.ChangeExtension(filePath, ".xml");
                tmpFileName = CreateJsonTempFile(filePath, objectsWithPaths);

                // The reader presents the JSON through the JSON-to-XML mapping; MaxDepth raises
                // the nesting limit so deeply nested objects are read instead of throwing.
                using (var jsonStream = new FileStream(tmpFileName, FileMode.Open))
                using (
                    var jsonReader =
                        JsonReaderWriterFactory.CreateJsonReader(
                            jsonStream,
                            new System.Xml.XmlDictionaryReaderQuotas() { MaxDepth = 65535 })
                    )
                {
                    using (FileStream fs = new FileStream(outPath, FileMode.Create))
                    {
                        var settings = new XmlWriterSettings
                        {
                            Indent = true,
                            ConformanceLevel = ConformanceLevel.Document,
                            OmitXmlDeclaration = false,
                        };

                        using (var xmlWriter = XmlWriter.Create(fs, settings))
                        {
                            while (jsonReader.Read())
                            {
                                switch (jsonReader.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        string nodeName = jsonReader.Name;
                                        xmlWriter.WriteStartElement(nodeName);

                                        // Attributes that the mapping adds, such as the type
                                        // attribute, are copied onto the element just written.
                                        if (jsonReader.AttributeCount > 0)
                                        {
                                            while (jsonReader.MoveToNextAttribute())
                                            {
                                                xmlWriter.WriteAttributeString(jsonReader.Name, jsonReader.Value);
                                            }
                                        }
                                        break;
                                    case XmlNodeType.Text:
                                        // A text node holding only a carriage return is dropped;
                                        // any other text is written as the current element's
                                        // content.
                                        if (jsonReader.Value != "\r")
                                        {
                                            xmlWriter.WriteValue(jsonReader.Value);
                                        }
                                        break;
                                    // WriteFullEndElement writes an explicit closing tag, so an
                                    // element with no content appears as <a></a> rather than <a
                                    // />. Node types other than these three are skipped.
                                    case XmlNodeType.EndElement:
                                        xmlWriter.WriteFullEndElement();
                                        break;
                                }
                            }
                        }
                    }
                }

                return outPath;
            }
            catch (Exception ex)
            {
                Error.ReportException(ex, "Error saving file in XML format.");
                return null;
            }
            finally
            {
                // File.Exists returns false for a null path, so cleanup also works when a failure
                // happened before tmpFileName was assigned.
                try
                {
                    if (File.Exists(tmpFileName))
                    {
                        File.Delete(tmpFileName);
                    }
                }
                catch (Exception ex)
                {
                    Error.ReportException(ex, "Error deleting the temp JSON file.");
                }
            }
        }

        #endregion

        #region Private helper methods

        private string CreateJsonTempFile(string filePath, Dictionary<T, string> results)
        {
            string tmpOutPath = Path.ChangeExtension(filePath, ".jsonTmp");
            FileHandler<T> fileHandler = new FileHandler<T>();

            return fileHandler.Export(tmpOutPath, results);
        }

        #endregion
    }
}
