#region Using

using System;
using System.IO;
using System.Xml;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.Common.Xml;
using System.Xml.Serialization;
using System.Text;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

#endregion

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// Run settings for this test type, stored in the test-settings file as one XML attribute that
    /// holds the serialized Settings object.
    /// </summary>
    [Serializable()]
    internal class WebAiiTestRunConfig : ITestTypeSpecificRunConfigurationData, ICloneable, IXmlTestStore, IXmlTestStoreCustom
    {
        #region Static fields

        private const string XmlElementName = "WebAiiTestRunConfig";
        private const string XmlSettingsAttribute = "Settings";

        #endregion

        #region Fields

        private Settings _runSetting;

        #endregion

        #region Properties

        internal Settings RunSettings
        {
            get { return _runSetting; }
            set { _runSetting = value; }
        }

        #endregion

        #region Constructors

        internal WebAiiTestRunConfig()
        {
            _runSetting = new Settings();
            _runSetting.Reset();
        }

        #endregion

        #region ITestTypeSpecificRunConfigurationData Members

        string ITestTypeSpecificRunConfigurationData.RunConfigurationInformation
        {
            get { return string.Empty; }
        }

        #endregion ITestTypeSpecificRunConfigurationData Members

        #region ICloneable Members

        object ICloneable.Clone()
        {
            WebAiiTestRunConfig ret = new WebAiiTestRunConfig();
            // The clone shares the same Settings instance rather than a copy, so changes made
            // through either object show in both.
            ret.RunSettings = _runSetting;

            return ret;
        }

        #endregion

        #region IXmlTestStore Members

        public void Load(XmlElement element, XmlTestStoreParameters parameters)
        {
            XmlSerializer ser = new XmlSerializer(typeof(Settings));

            // Old files may hold elements that Settings no longer declares; this handler maps
            // known obsolete ones instead of dropping them.
            ser.UnknownElement += new XmlElementEventHandler(ser_UnknownElement);

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // The stored text is parsed with DTDs prohibited and no resolver, so no entity or
            // external reference is followed.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;

            // A missing attribute gives an empty string, which is not a valid document, so
            // deserialization throws.
            _runSetting = (Settings)ser.Deserialize(XmlReader.Create(new StringReader(
                element.GetAttribute(XmlSettingsAttribute)), readerSettings));

            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            ser.UnknownElement -= new XmlElementEventHandler(ser_UnknownElement);
           
        }

        /// <summary>
        /// Handle unknown values deserialized via XMLSerializer.
        /// The purpose of this is to be able to add new properties and still load old .testsettings file
        /// without any issues.
        /// </summary>        
        private void ser_UnknownElement(object sender, XmlElementEventArgs e)
        {
            // Kept outside the try so the trace message can name the element even when parsing
            // fails.
            string name = string.Empty;

            // Log this issue in the log file
            try
            {
                name = e.Element.Name;

                // Handle any known obsolete properties
                if (Settings.ObsoleteProperties.ContainsKey(e.Element.Name))
                {
                    // Only elements listed in ObsoleteProperties are mapped; any other unknown
                    // element is ignored.
                    Settings set = e.ObjectBeingDeserialized as Settings;
                    Type t = Settings.ObsoleteProperties[e.Element.Name];
                    object value = null;

                    // Based on the data type of the property.
                    // Parse the string 'InnerXml' into the proper type
                    if (t.Equals(typeof(string)))
                    {
                        value = e.Element.InnerXml;
                    }
                    else if (t.Equals(typeof(Boolean)))
                    {
                        // Boolean.Parse accepts only "True" or "False" in any case, so "1" or "0"
                        // throws and is traced below.
                        value = Boolean.Parse(e.Element.InnerXml);
                    }
                    else if (t.Equals(typeof(int)))
                    {
                        value = Int32.Parse(e.Element.InnerXml);
                    }
                    else if (t.IsEnum)
                    {
                        // Enum.Parse is case-sensitive here and also accepts numeric strings and
                        // comma-separated flag names.
                        value = Enum.Parse(t, e.Element.InnerXml);
                    }

                    // Set the value (needs to support public obsolete properties only. We check if the property 
                    // in testsettings exists in a list of Obsolete Props inside the Settions Class)
                    if (value != null)
                    {
                        // The property must be public and writable on Settings, or the call throws
                        // and is only traced.
                        set.GetType().GetProperty(e.Element.Name).SetValue(set, value, null);
                    }

                }
            }
            catch (Exception ex)
            {
                // A bad value never aborts loading; the element is skipped and the rest of the
                // file still loads.
                TraceInfo.TestStudio.ReportException(ex, string.Format(
                    "Unable to load unknown element '{0}' from .testsettings file", name));
            }
        }
        
        public void Save(XmlElement element, XmlTestStoreParameters parameters)
        {
            XmlSerializer ser = new XmlSerializer(typeof(Settings));

            StringBuilder sb = new StringBuilder();
            StringWriter w = new StringWriter(sb);

            // Serialize settings object
            ser.Serialize(w, _runSetting);

            // Added it into the XmlElement that should represent this settings object
            // inside the .testsettnigs file.
            element.SetAttribute(XmlSettingsAttribute, sb.ToString());
        }

        public string ElementName
        {
            get { return XmlElementName; }
        }

        public string NamespaceUri
        {
            // Stays fixed so that settings already saved under this namespace can still be found.
            get { return "http://vendor.example/schemas/WebAiiDesignCanvas/1.0.0"; }
        }
        #endregion IXmlTestStore Members
    }
}
