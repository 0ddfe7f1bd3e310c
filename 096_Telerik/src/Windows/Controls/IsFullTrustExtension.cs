/*
 * Markup extension that turns a string of XAML into an object, but only when the process holds
 * unrestricted UI permission. The static constructor checks this once by asserting an unrestricted
 * UIPermission, and if the assert throws the flag stays false. ProvideValue then parses Content
 * with XamlReader and returns the result. It returns null when the flag is false or when parsing
 * fails for any reason.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.ComponentModel;
    using System.Security.Permissions;
    using System.Windows;
    using System.Windows.Markup;
    using System.IO;
    using System.Xml;
    using System.IO.IsolatedStorage;

    /// <summary>
    /// A MarkupExtension which executes different code based on trust level.
    /// </summary>
    [ContentProperty("Content")]
    [Description("A MarkupExtension which executes different code based on trust level.")]
    public class IsFullTrustExtension : MarkupExtension
    {
        #region Fields

        private static readonly bool isFullTrust;

        [Description("XAML content should be applied if application is executed in full trust environment")]
        private string content;

        #endregion Fields
        
        /// <summary>
        /// Runs once before the type is first used; the bare catch means any failure of the assert
        /// leaves isFullTrust at its default of false.
        /// </summary>
        static IsFullTrustExtension()
        {
            try
            {
                PermissionState state = PermissionState.Unrestricted;
                UIPermission p = new UIPermission(state);
                p.Assert();
                isFullTrust = true;
            }
            catch
            {
            }
        }
        #region Properties

        /// <summary>
        /// Gets or sets XAML content which should be applied if application is executed in full trust environment
        /// </summary>
        [Description("Gets or sets XAML content which should be applied if application is executed in full trust environment")]
        public string Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        #endregion Properties

        #region Methods

        [Description("When implemented in a derived class, returns an object that is set as the value of the target property for this markup extension.")]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            object o = null;

            if (isFullTrust)
            {
                // A null Content makes StringReader throw and malformed XAML makes the load throw;
                // both are swallowed here, so the extension yields null instead of failing the
                // surrounding XAML load.
                try
                {
                    using (StringReader stringReader = new StringReader(this.Content))
                    using (XmlReader xmlReader = XmlReader.Create(stringReader))
                    {
                        o = XamlReader.Load(xmlReader); 
                    }
                }
                catch (Exception)
                { }
            }

            return o;
        }

        #endregion Methods
    }
}
