using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The data of a trackball update: the points under the trackball.
    /// </summary>
    public class TrackBallInfoEventArgs : EventArgs
    {
        public TrackBallInfoEventArgs(ChartDataContext context)
        {
            this.Context = context;
        }

        /// <summary>
        /// The points under the trackball and the closest of them.
        /// </summary>
        public ChartDataContext Context { get; private set; }
    }

    /// <summary>
    /// The trackball moves: handlers may change where it goes.
    /// </summary>
    public class TrackBallPositionChangingEventArgs : EventArgs
    {
        public TrackBallPositionChangingEventArgs(Point previousPosition, Point newPosition)
        {
            this.PreviousPosition = previousPosition;
            this.NewPosition = newPosition;
        }

        public Point PreviousPosition { get; private set; }

        /// <summary>
        /// Where the trackball goes.
        /// </summary>
        public Point NewPosition { get; set; }
    }

    /// <summary>
    /// The box of the trackball: it shows the points under the trackball (its template lists them).
    /// </summary>
    public class TrackBallInfoControl : Control
    {
        public static readonly DependencyProperty DataPointInfosProperty =
            DependencyProperty.Register("DataPointInfos", typeof(IEnumerable<DataPointInfo>), typeof(TrackBallInfoControl), new PropertyMetadata(null));

        static TrackBallInfoControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TrackBallInfoControl), new FrameworkPropertyMetadata(typeof(TrackBallInfoControl)));
        }

        /// <summary>
        /// The points shown.
        /// </summary>
        public IEnumerable<DataPointInfo> DataPointInfos
        {
            get { return (IEnumerable<DataPointInfo>)this.GetValue(DataPointInfosProperty); }
            set { this.SetValue(DataPointInfosProperty, value); }
        }

        /// <summary>
        /// Shows the points of the update.
        /// </summary>
        internal void Update(TrackBallInfoEventArgs args)
        {
            this.DataPointInfos = args.Context.DataPointInfos;
        }
    }
}

namespace Telerik.Charting
{
    using Telerik.Windows.Controls.ChartView;

    /// <summary>
    /// The series of a point under the trackball, and whether two infos stand for the same point.
    /// </summary>
    public partial class DataPointInfo
    {
        /// <summary>
        /// The series the point belongs to.
        /// </summary>
        public ChartSeries Series
        {
            get
            {
                return this.DataPoint.Presenter as ChartSeries;
            }
        }

        /// <summary>
        /// Both infos are missing, or both stand for the same point at the same distance.
        /// </summary>
        internal static bool AreEqual(DataPointInfo info1, DataPointInfo info2)
        {
            if (info1 == null || info2 == null)
            {
                return info1 == info2;
            }

            return info1.DataPoint == info2.DataPoint && info1.DistanceToTouchLocation == info2.DistanceToTouchLocation;
        }
    }
}
