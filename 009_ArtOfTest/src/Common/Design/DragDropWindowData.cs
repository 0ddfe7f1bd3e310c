/*
 * Holds the geometry of a window for a drag-and-drop step: its size, its position, a drop point
 * with its OffsetReference, and scroll offsets. The three parameterized constructors fill the same
 * seven fields from raw integers, from a Size and Point pair, or from a Rectangle. The scroll
 * offsets are set only through their properties. Every property setter stores the value and then
 * raises PropertyChanged with that property's name. The class can be written by the data contract
 * serializer or by the runtime's binary serializer, and it keeps extension data so that unknown
 * members survive a data contract round trip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Design
{
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/1.0.0")]
    [TypeConverter(typeof(DragDropWindowDataConverter))]
    [Serializable]
    public class DragDropWindowData : IExtensibleDataObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Leaves every field at its default, so all sizes, positions, drop point coordinates and
        /// scroll offsets are zero.
        /// </summary>
        public DragDropWindowData()
        {

        }

        /// <summary>
        /// Copies the values as given with no range checks, so negative or zero sizes are kept. The
        /// drop point and its OffsetReference are stored side by side, and nothing here converts
        /// between them.
        /// </summary>
        public DragDropWindowData(int windowWidth, int windowHeight,
            int windowX, int windowY,
            int windowDropPointX, int windowDropPointY,
            OffsetReference dropPointOffsetReference)
        {
            _windowWidth = windowWidth;
            _windowHeight = windowHeight;
            _windowX = windowX;
            _windowY = windowY;
            _windowDropPointX = windowDropPointX;
            _windowDropPointY = windowDropPointY;
            _dropPointOffsetReference = dropPointOffsetReference;
        }

        public DragDropWindowData(Size windowSize, Point windowLocation,
                           Point windowDropPoint,
                           OffsetReference dropPointOffsetReference)
        {
            _windowWidth = windowSize.Width;
            _windowHeight = windowSize.Height;
            _windowX = windowLocation.X;
            _windowY = windowLocation.Y;
            _windowDropPointX = windowDropPoint.X;
            _windowDropPointY = windowDropPoint.Y;
            _dropPointOffsetReference = dropPointOffsetReference;
        }

        /// <summary>
        /// Takes X, Y, Width and Height from the rectangle: new Rectangle(10, 20, 300, 200) gives
        /// WindowX 10, WindowY 20, WindowWidth 300 and WindowHeight 200.
        /// </summary>
        public DragDropWindowData(Rectangle windowRectangle,
                           Point windowDropPoint,
                           OffsetReference dropPointOffsetReference)
        {
            _windowWidth = windowRectangle.Width;
            _windowHeight = windowRectangle.Height;
            _windowX = windowRectangle.X;
            _windowY = windowRectangle.Y;
            _windowDropPointX = windowDropPoint.X;
            _windowDropPointY = windowDropPoint.Y;
            _dropPointOffsetReference = dropPointOffsetReference;
        }

        /// <summary>
        /// The DataMember name is fixed explicitly, so renaming the property would not change the
        /// serialized member name. The setter raises PropertyChanged even when the new value equals
        /// the old one.
        /// </summary>
        [DataMember(Name = "WindowWidth")]
        public int WindowWidth
        {
            get { return _windowWidth; }
            set
            {
                _windowWidth = value;
                OnPropertyChanged("WindowWidth");
            }
        }

        [DataMember(Name = "WindowHeight")]
        public int WindowHeight
        {
            get { return _windowHeight; }
            set
            {
                _windowHeight = value;
                OnPropertyChanged("WindowHeight");
            }
        }

        [DataMember(Name = "WindowX")]
        public int WindowX
        {
            get { return _windowX; }
            set
            {
                _windowX = value;
                OnPropertyChanged("WindowX");
            }
        }

        [DataMember(Name = "WindowY")]
        public int WindowY
        {
            get { return _windowY; }
            set
            {
                _windowY = value;
                OnPropertyChanged("WindowY");
            }
        }

        /// <summary>
        /// Hidden from property browsing by Browsable(false), but still serialized through its
        /// DataMember attribute.
        /// </summary>
        [DataMember(Name = "WindowDropPointX")]
        [System.ComponentModel.Browsable(false)]
        public int WindowDropPointX
        {
            get { return _windowDropPointX; }
            set
            {
                _windowDropPointX = value;
                OnPropertyChanged("WindowDropPointX");
            }
        }

        [DataMember(Name = "WindowDropPointY")]
        [System.ComponentModel.Browsable(false)]
        public int WindowDropPointY
        {
            get { return _windowDropPointY; }
            set
            {
                _windowDropPointY = value;
                OnPropertyChanged("WindowDropPointY");
            }
        }

        [DataMember(Name = "DropPointOffsetReference")]
        [System.ComponentModel.Browsable(false)]
        public OffsetReference DropPointOffsetReference
        {
            get { return _dropPointOffsetReference; }
            set
            {
                _dropPointOffsetReference = value;
                OnPropertyChanged("DropPointOffsetReference");
            }
        }

        /// <summary>
        /// No constructor sets the scroll offsets, so they stay zero until assigned.
        /// </summary>
        [DataMember(Name = "ScrollLeft")]
        public int ScrollLeft
        {
            get { return _scrollLeft; }
            set
            {
                _scrollLeft = value;
                OnPropertyChanged("ScrollLeft");
            }
        }

        [DataMember(Name = "ScrollTop")]
        public int ScrollTop
        {
            get { return _scrollTop; }
            set
            {
                _scrollTop = value;
                OnPropertyChanged("ScrollTop");
            }
        }

        /// <summary>
        /// Excluded from binary serialization. The data contract serializer fills it through
        /// ExtensionData with members this class does not declare and writes them back out.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;
        [System.ComponentModel.Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set { _extensionDataObject = value; }
        }

        int _windowX;
        int _windowY;
        int _windowDropPointX;
        int _windowDropPointY;
        OffsetReference _dropPointOffsetReference;
        int _windowWidth;
        int _windowHeight;
        int _scrollTop;
        int _scrollLeft;

        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate, so attached
        /// handlers are not written by the binary serializer.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. Otherwise each subscriber receives this
        /// instance and the given name, which callers may pass freely.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
