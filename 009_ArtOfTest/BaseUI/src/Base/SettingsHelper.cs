using System;
using System.IO;
using System.Xml.Serialization;

namespace Telerik.TestStudio.BaseUI.Base
{
    /// <summary>
    /// The IDE's own settings files of the user (the recent URLs and applications of the recorder's start, ...): each an
    /// object serialized as XML in a file of the user's application data folder (ArtOfTest, as the user settings).
    /// </summary>
    public static class SettingsHelper
    {
        public static string SettingsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ArtOfTest"); }
        }

        /// <summary>
        /// The settings read from the file; the type's default (null) when the file is missing or unreadable.
        /// </summary>
        public static T LoadXmlSettings<T>(string fileName) where T : class
        {
            string path = Path.Combine(SettingsFolder, fileName);
            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                using (var stream = File.OpenRead(path))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the settings to the file, replacing it.
        /// </summary>
        public static void SaveXmlSettings<T>(T settings, string fileName)
        {
            Directory.CreateDirectory(SettingsFolder);
            using (var stream = File.Create(Path.Combine(SettingsFolder, fileName)))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, settings);
            }
        }
    }
}
