using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Custom Point that have (X,Y) and a reference point to present the (0,0).
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [TypeConverter(typeof(ActionPointConverter))]
    public class ActionPoint : IExtensibleDataObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Represent an empty point (0,0)
        /// </summary>
        public static readonly ActionPoint Empty;

        /// <summary>
        /// ActionPoint reference point.
        /// </summary>
        private OffsetReference _offsetReference;

        /// <summary>
        /// X coordinant
        /// </summary>
        private int _x;

        /// <summary>
        /// Y coordinant
        /// </summary>
        private int _y;

        /// <summary>
        /// Click Unit Type.
        /// </summary>
        private ActionPointUnitType _clickUnitType;
        
        /// <summary>
        /// Left out of binary serialization. Data contract round-trips keep unknown members through
        /// ExtensionData.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;

        /// <summary>
        /// Constructs an Action Point.
        /// </summary>
        /// <param name="x">ActionPoint X</param>
        /// <param name="y">ActionPoint Y</param>
        /// <param name="offsetReference">Offset Reference for this ActionPoint</param>
        public ActionPoint(
            int x,
            int y,
            OffsetReference offsetReference,
            ActionPointUnitType clickUnitType)
        {
            this._x = x;
            this._y = y;
            this._offsetReference = offsetReference;
            this._clickUnitType = clickUnitType;
        }

        /// <summary>
        /// Initializes an empty action point.
        /// </summary>
        public ActionPoint()
        {
            // Defaults: offset from the top-left corner, measured in pixels.
            this._offsetReference = OffsetReference.TopLeftCorner;
            this._clickUnitType = ActionPointUnitType.Pixel;
        }

        /// <summary>
        /// The data contract serializer does not run constructors, so this sets the same defaults
        /// for data that lacks those members.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            this._offsetReference = OffsetReference.TopLeftCorner;
            this._clickUnitType = ActionPointUnitType.Pixel;
        }

        /// <summary>
        /// Initializes an action point from a point
        /// </summary>
        public ActionPoint(Point point)
            : this()
        {
            this._x = point.X;
            this._y = point.Y;
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ActionPoint()
        {
            // One shared mutable instance. Setting X or Y on it changes it for every user of
            // Empty.
            Empty = new ActionPoint();
        }

        /// <summary>
        /// Gets or sets this action process reference offset point.
        /// </summary>
        [DataMember(Name = "OffSetReference")]
        public OffsetReference OffsetReference
        {
            get { return this._offsetReference; }
            set { this._offsetReference = value; }
        }

        /// <summary>
        /// Gets or sets X.
        /// </summary>
        [DataMember(Name = "X")]
        public int X
        {
            get { return this._x; }
            set { this._x = value; OnPropertyChanged("X"); }
        }

        /// <summary>
        /// Gets or sets Y.
        /// </summary>
        [DataMember(Name = "Y")]
        public int Y
        {
            get { return this._y; }
            set { this._y = value; OnPropertyChanged("Y"); }
        }

        /// <summary>
        /// Gets or sets the click unit type.
        /// </summary>
        [DataMember(Name = "ClickUnitType")]
        public ActionPointUnitType ClickUnitType
        {
            get { return this._clickUnitType; }
            set { this._clickUnitType = value; OnPropertyChanged("ClickUnitType"); }
        }

        /// <summary>
        /// Gets the target point.
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Point Target
        {
            get { return new Point(this._x, this._y); }
            // Writes the fields directly, so no PropertyChanged is raised for X or Y.
            set { this._x = value.X; this._y = value.Y; }
        }

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return this._extensionDataObject; }
            set { this._extensionDataObject = value; }
        }

        /// <summary>
        /// Returns the difference between the source point to the destination point.
        /// </summary>
        public static ActionPoint Diff(
            ActionPoint source,
            ActionPoint destination)
        {
            // Both points must use the same reference and unit, or an ArgumentException is thrown.
            // A null argument throws before this check.
            if (source.OffsetReference != destination.OffsetReference ||
                source.ClickUnitType != destination.ClickUnitType)
            {
                throw new ArgumentException(
                    "Both source and destination need to have the same reference point and unit.");
            }

            // For example, source (10, 20) and destination (15, 5) give (5, -15). The subtraction
            // is unchecked by default, so extreme values wrap.
            int diffX = destination.X - source.X;
            int diffY = destination.Y - source.Y;

            return new ActionPoint(diffX, diffY, source.OffsetReference, source.ClickUnitType);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected
        void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
