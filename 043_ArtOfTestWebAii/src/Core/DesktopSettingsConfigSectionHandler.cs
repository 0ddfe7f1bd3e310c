using System.Configuration;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Definition for Settings for applications
    /// </summary>
    public class DesktopSettingsConfigSectionHandler : ConfigurationSection
    {
        ///<summary>
        ///Path to the application being automated
        ///</summary>
        ///<example>"c:\program files\ExampleProduct\ExampleProduct.exe"</example>
        [ConfigurationProperty("defaultApplicationPath", IsRequired = false)]
        public string DefaultApplicationPath
        {
            // Returns null when the attribute is missing from the configuration, since no default
            // is declared.
            get { return (string)this["defaultApplicationPath"]; }
            set { this["defaultApplicationPath"] = value; }
        }
    }
}
