using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a WPF RadDataForm control.
    /// </summary>
    public class RadDataForm : Control
    {
        private IList<IDataFormField> dataFields;

        /// <summary>
        /// Registering these types lets searches map the "DataFormDataField" and
        /// "DataFormDateField" tags to these wrapper classes, so DataFields can return typed field
        /// objects.
        /// </summary>
        static RadDataForm()
        {
            FrameworkElement.RegisterElement(typeof(DataFormDataField), "DataFormDataField");
            FrameworkElement.RegisterElement(typeof(DataFormDateField), "DataFormDateField");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadDataForm"/> class.
        /// </summary>
        public RadDataForm()
        {
        }

        /// <summary>
        /// Gets the vertical <see cref="ScrollBar"/> instance.
        /// </summary>
        public ScrollBar VerticalScrollBar
        {
            get
            {
                // The first scroll bar found is taken as the vertical one; with a single scroll
                // bar both properties return it, and with none they return null.
                return Find.AllByType<ScrollBar>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the horizontal <see cref="ScrollBar"/> instance.
        /// </summary>
        public ScrollBar HorizontalScrollBar
        {
            get
            {
                // The last scroll bar found is taken as the horizontal one.
                return Find.AllByType<ScrollBar>().LastOrDefault();
            }
        }

        /// <summary>
        /// Gets a <see cref="DataFormValidationSummary"/> control instance.
        /// </summary>
        public DataFormValidationSummary ValidationSummaryPanel
        {
            get
            {
                return Find.ByName<DataFormValidationSummary>("PART_ValidationSummary");
            }
        }

        /// <summary>
        /// Gets a list of <see cref="IDataFormField"/> instances.
        /// </summary>
        public IList<IDataFormField> DataFields
        {
            get
            {
                // The tree is refreshed on every read, but the list is built only on the first
                // read, so later reads return the same field objects.
                Application.VisualTree.Refresh();
                if (dataFields == null)
                {
                    dataFields = new List<IDataFormField>();
                    dataFields = Find.AllByType<IDataFormField>();
                }

                return dataFields;
            }
        }
    }
}
