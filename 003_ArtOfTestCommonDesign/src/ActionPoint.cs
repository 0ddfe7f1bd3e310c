using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Represents a point where a user should interact with.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.example/schemas/WebAiiDesignCanvas/1.0.0")]
    [TypeConverter(typeof(ActionPointConverter))]
    public class ActionPoint : IExtensibleDataObject,INotifyPropertyChanged
    {
        /// <summary>
        /// Specifies an initialized ActionPoint structure .
        /// </summary>
        public static readonly ActionPoint Empty;

        private OffsetReference _offsetReference;
        private int _x;
        private int _y;
        private ActionPointUnitType _clickUnitType;

        /// <summary>
        /// Extension data is kept only for DataContract round-trips; binary serialization skips
        /// this field.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the ActionPoint class.
        /// </summary>
        public ActionPoint(int x, int y, OffsetReference offsetReference, ActionPointUnitType clickUnitType)
        {
            this._x = x;
            this._y = y;
            this._offsetReference = offsetReference;
            this._clickUnitType = clickUnitType;
        }

        /// <summary>
        /// Initializes a new instance of the ActionPoint class.
        /// </summary>
        public ActionPoint()
        {
            // Defaults shared with OnDeserializing below; keep the two in step.
            this._offsetReference = OffsetReference.TopLeftCorner;
            this._clickUnitType = ActionPointUnitType.Pixel;
        }

        /// <summary>
        /// DataContract deserialization does not run constructors, so this restores the defaults of
        /// the parameterless constructor. A stream that lacks OffSetReference or ClickUnitType then
        /// reads as TopLeftCorner and Pixel.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            this._offsetReference = OffsetReference.TopLeftCorner;
            this._clickUnitType = ActionPointUnitType.Pixel;
        }

        /// <summary>
        /// Initializes a new instance of the ActionPoint class.
        /// </summary>
        /// <param name="point">A point.</param>
        public ActionPoint(Point point)
            : this()
        {
            this._x = point.X;
            this._y = point.Y;
        }

        /// <summary>
        /// Empty is one shared instance whose properties stay settable, so a change made through
        /// Empty is seen by every reader of it.
        /// </summary>
        static ActionPoint() 
        {
            Empty = new ActionPoint();
        }

        /// <summary>
        /// Gets or sets the reference point the coordinates are measured from.
        /// </summary>
        [DataMember(Name = "OffSetReference")]
        public OffsetReference OffsetReference
        {
            get
            {
                return _offsetReference;
            }
            set
            {
                _offsetReference = value;
                OnPropertyChanged("OffsetReference");
            }
        }

        /// <summary>
        /// Gets or sets the left-right coordinate of this point.
        /// </summary>
        [DataMember(Name = "X")]
        public int X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
                OnPropertyChanged("X");
            }
        }

        /// <summary>
        /// Gets or sets the up-down coordinate of this point.
        /// </summary>
        [DataMember(Name = "Y")]
        public int Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
                OnPropertyChanged("Y");
            }
        }

        /// <summary>
        /// Gets or sets the unit of the coordinates of this point.
        /// </summary>
        [DataMember(Name = "ClickUnitType")]
        public ActionPointUnitType ClickUnitType
        {
            get
            {
                return _clickUnitType;
            }
            set
            {
                _clickUnitType = value;
                OnPropertyChanged("ClickUnitType");
            }
        }

        /// <summary>
        ///Gets or sets System.Drawing.Point
        /// </summary>
        [Browsable(false)]
        public Point Target
        {
            get
            {
                return new Point(_x, _y);
            }
            // Writes the fields directly, so no PropertyChanged is raised for X or Y here.
            set
            {
                _x = value.X;
                _y = value.Y; 
            }
        }

        /// <summary>
        /// Represents all the data that was not recognized when deserializing data that has been sent forward from a later version of the schema.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set { _extensionDataObject = value; }
        }

        /// <summary>
        /// Calculates the difference between the points source and destination
        /// </summary>
        public static ActionPoint Diff(ActionPoint source, ActionPoint destination)
        {
            // Both points must use the same reference and unit, or an ArgumentException is thrown.
            // A null point throws a NullReferenceException here.
            if (source.OffsetReference != destination.OffsetReference || source.ClickUnitType!= destination.ClickUnitType)
            {
                throw new ArgumentException("Both source and destination need to have the same reference point and unit.");
            }

            // Destination minus source: source (10, 20) and destination (25, 15) give (15, -5).
            int x = destination.X - (source.X);
            int y = destination.Y - (source.Y);

            // The result takes the reference and unit of the source, which equal those of the
            // destination.
            return new ActionPoint(x, y, source.OffsetReference, source.ClickUnitType);
        }
    }
}
