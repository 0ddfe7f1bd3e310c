using System.ComponentModel;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Legend
{
    /// <summary>
    /// An entry of a chart's legend: the marker (geometry, fill, stroke) of the series or point it stands for, and
    /// whether the pointer is over it.
    /// </summary>
    public class LegendItem : INotifyPropertyChanged
    {
        private Geometry markerGeometry;
        private Brush markerFill;
        private Brush markerStroke;
        private object title;
        private object presenter;
        private bool isHovered;

        public event PropertyChangedEventHandler PropertyChanged;

        public Geometry MarkerGeometry
        {
            get { return this.markerGeometry; }
            set { this.Set(ref this.markerGeometry, value, "MarkerGeometry"); }
        }

        public Brush MarkerFill
        {
            get { return this.markerFill; }
            set { this.Set(ref this.markerFill, value, "MarkerFill"); }
        }

        public Brush MarkerStroke
        {
            get { return this.markerStroke; }
            set { this.Set(ref this.markerStroke, value, "MarkerStroke"); }
        }

        public object Title
        {
            get { return this.title; }
            set { this.Set(ref this.title, value, "Title"); }
        }

        /// <summary>
        /// The series or the data point the item stands for.
        /// </summary>
        public object Presenter
        {
            get { return this.presenter; }
            set { this.Set(ref this.presenter, value, "Presenter"); }
        }

        public bool IsHovered
        {
            get { return this.isHovered; }
            set { this.Set(ref this.isHovered, value, "IsHovered"); }
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (object.Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
