using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.TestTemplates;
using System.Security.Cryptography;
using System.Security;
using ArtOfTest.WebAii.Messaging;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a WPF GridViewColumn UI element.
    /// </summary>
    [DataContract()]
    public class GridViewColumn : AutomationObject<GridViewColumn>
    {
        /// <summary>
        /// HeaderStringFormat may come back null, since casting null to string succeeds.
        /// </summary>
        public static AutomationProperty HeaderStringFormatProperty = new AutomationProperty("HeaderStringFormat", typeof(string));
        /// <summary>
        /// The column width is unboxed as double, so reading throws if the returned value is null
        /// or another type.
        /// </summary>
        public static AutomationProperty WidthProperty = new AutomationProperty("Width", typeof(double));

        /// <summary>
        /// Initializes a new GridViewColumn instance.
        /// </summary>
        public GridViewColumn()
            : base()
        {
        }

        [DataMember()]
        public string HeaderStringFormat
        {
            get
            {
                return (string)GetProperty(HeaderStringFormatProperty);
            }
            set
            {
                SetProperty(HeaderStringFormatProperty, value);
            }
        }

        [DataMember()]
        public double Width
        {
            get
            {
                return (double)GetProperty(WidthProperty);
            }
            set
            {
                SetProperty(WidthProperty, value);
            }
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // Changing any part of this name stops the proxy from matching the WPF GridViewColumn
            // type.
            return "System.Windows.Controls.GridViewColumn, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }

    /// <summary>
    /// Represents a WPF ViewBase UI element.
    /// </summary>
    [DataContract()]
    public abstract class ViewBase : AutomationObject<ViewBase>
    {

        /// <summary>
        /// Initializes a new ViewBase instance.
        /// </summary>
        public ViewBase()
            : base()
        {
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // The class is abstract, so only subclasses are created; they still report this base
            // type name unless they override the method.
            return "System.Windows.Controls.ViewBase, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
