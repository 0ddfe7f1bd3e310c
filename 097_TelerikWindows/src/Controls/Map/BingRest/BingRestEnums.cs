namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// What an elevation request asks for: the elevations of a list of points, of points sampled along a polyline, of
    /// a grid over an area, or the geoid offsets (sea level) of points. The names are the service's path segments.
    /// </summary>
    public enum BingRestElevationRequestType
    {
        List,
        Polyline,
        Bounds,
        SeaLevel
    }

    /// <summary>
    /// The surface elevations are measured from; None leaves the service's default.
    /// </summary>
    public enum ElevationHeightsType
    {
        None,
        Ellipsoid,
        Sealevel
    }

    /// <summary>
    /// The unit of distances in the answers.
    /// </summary>
    public enum DistanceUnit
    {
        Kilometer,
        Mile
    }

    /// <summary>
    /// How a route is travelled; the names are the service's path segments.
    /// </summary>
    public enum BingRestTravelMode
    {
        Driving,
        Walking,
        Transit
    }

    /// <summary>
    /// What a route is made short in.
    /// </summary>
    public enum BingRestRouteOptimization
    {
        Distance,
        Time,
        TimeWithTraffic,
        TimeAvoidClosure
    }

    /// <summary>
    /// Roads a route keeps off.
    /// </summary>
    [Flags]
    public enum RouteAvoidance
    {
        None = 0,
        Highways = 1,
        Tolls = 2,
        MinimizeHighways = 4,
        MinimizeTolls = 8
    }

    /// <summary>
    /// What a route answer includes besides its legs.
    /// </summary>
    [Flags]
    public enum BingRestRouteAttributes
    {
        None = 0,
        ExcludeItinerary = 1,
        RoutePath = 2,
        RegionTravelSummary = 4,
        TransitStops = 8
    }
}
