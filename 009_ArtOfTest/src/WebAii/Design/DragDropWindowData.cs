/*
 * Carries the geometry of a drag-and-drop target window as a data contract shared by both sides of
 * a WCF exchange: its size, its position, a drop point with the reference that point is measured
 * from, and its scroll offsets. Each property setter stores its field and then raises
 * PropertyChanged with that property's own name, so bound views can refresh. The constructors
 * assign fields directly and raise no notifications. The scroll offsets are never set by a
 * constructor, so they start at zero and change only through their properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design
{
    [TypeConverter(typeof(DragDropWindowDataConverter))]
    // We must provide same DataContract and NameSpace to make sure WCF
    // knows both sides of the data contract.
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [Serializable()]
    public class DragDropWindowData : IExtensibleDataObject, INotifyPropertyChanged
    {
        #region Fields (10)

        /// <summary>
        /// Window size and position; each of the three filling constructors sets all four, however
        /// the caller packages them.
        /// </summary>
        int _windowWidth;
        int _windowHeight;
        int _windowX;
        int _windowY;

        /// <summary>
        /// The drop point is kept as separate X and Y values, and every filling constructor sets
        /// them together with their offset reference so a point is never stored without it.
        /// </summary>
        int _windowDropPointX;
        int _windowDropPointY;
        OffsetReference _dropPointOffsetReference;

        /// <summary>
        /// No constructor takes these values, so a newly built instance reports 0 for both until
        /// the setters are called.
        /// </summary>
        int _scrollTop;
        int _scrollLeft;

        /// <summary>
        /// Holds members of an incoming contract that this type does not declare, so they survive a
        /// WCF read-then-write round trip; binary serialization skips it.
        /// </summary>
        [NonSerialized]
        System.Runtime.Serialization.ExtensionDataObject _extensionDataObject;

        #endregion Fields
        #region Constructors (4)

        /// <summary>
        /// Leaves every number at zero and the offset reference at its enum default, for callers
        /// that fill the object through its properties.
        /// </summary>
        public DragDropWindowData()
        {
        }

        public DragDropWindowData(
            int windowWidth,
            int windowHeight,
            int windowX,
            int windowY,
            int windowDropPointX,
            int windowDropPointY,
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

        /// <summary>
        /// Gives the same result as the integer constructor; for example Size(800,600),
        /// Point(10,20) and Point(5,5) yield WindowWidth 800, WindowHeight 600, WindowX 10, WindowY
        /// 20 and a drop point of 5,5.
        /// </summary>
        public DragDropWindowData(
            Size windowSize,
            Point windowLocation,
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
        /// The rectangle's X and Y become the window location, and its Width and Height become the
        /// size.
        /// </summary>
        public DragDropWindowData(
            Rectangle windowRectangle,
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

        #endregion Constructors

        #region Properties (10)

        /// <summary>
        /// The data member names are spelled out, so the wire names stay fixed even if a C#
        /// property is renamed.
        /// </summary>
        [DataMember(Name="WindowWidth")]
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
        /// Browsable(false) hides this value from property grids, but it is still serialized as a
        /// data member.
        /// </summary>
        [DataMember(Name = "WindowDropPointX")]
        [Browsable(false)]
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
        [Browsable(false)]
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
        [Browsable(false)]
        public OffsetReference DropPointOffsetReference
        {
            get { return _dropPointOffsetReference; }
            set
            {
                _dropPointOffsetReference = value;
                OnPropertyChanged("DropPointOffsetReference");
            }
        }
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
        /// Required by IExtensibleDataObject; it has no DataMember attribute, so it is not written
        /// as a member itself, and setting it raises no change notification.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData      
        {
            get { return _extensionDataObject; }
            set { _extensionDataObject = value; }
        }
        #endregion Properties
        #region INotifyPropertyChanged Members

        /// <summary>
        /// The event's backing field is excluded from binary serialization, so attached handlers
        /// are not serialized along with the data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public so that outside code can raise a notification as well; does nothing when no
        /// handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}
