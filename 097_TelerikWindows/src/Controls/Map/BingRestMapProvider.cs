namespace Telerik.Windows.Controls.Map
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using Telerik.Windows.Controls.DataVisualization.Common;
    using Telerik.Windows.Controls.DataVisualization.Map.BingRest;

    /// <summary>
    /// Represents map provider that uses the Bing REST services.
    /// </summary>
    public class BingRestMapProvider : TiledProvider, IBingRestSearchLocationProvider, IBingRestRouteProvider, IBingRestElevationProvider, ICloneable
    {
        /// <summary>
        /// Identifies the IsLabelVisible dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLabelVisibleProperty = DependencyProperty.Register(
            "IsLabelVisible",
            typeof(bool),
            typeof(BingRestMapProvider),
            new PropertyMetadata(true, IsLabelVisibleChanged));

        /// <summary>
        /// Identifies the Mode dependency property.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
            "Mode",
            typeof(MapMode),
            typeof(BingRestMapProvider),
            new PropertyMetadata(MapMode.Road, ModeChanged));

        /// <summary>
        /// Identifies the UseSession dependency property.
        /// </summary>
        public static readonly DependencyProperty UseSessionProperty = DependencyProperty.Register(
            "UseSession",
            typeof(bool),
            typeof(BingRestMapProvider),
            new PropertyMetadata(true, UseSessionChanged));

        private const string ElevationServiceUri = "https://dev.virtualearth.net/REST/v1/Elevation/{type}?{options}";
        private const string SearchLocationServiceUri = "https://dev.virtualearth.net/REST/v1/Locations/{query}?{options}";
        private const string RouteServiceUri = "https://dev.virtualearth.net/REST/V1/Routes/{mode}?{options}";

        /// <summary>
        /// This event is raised when an error occurred while executing a RESTful elevation request.
        /// </summary>
        public event EventHandler<BingRestCalculateElevationErrorEventArgs> CalculateElevationError;

        /// <summary>
        /// This event is raised when an RESTful elevation request is completed and no error occurred on
        /// executing it.
        /// </summary>
        public event EventHandler<BingRestElevationCompletedEventArgs> CalculateElevationCompleted;

        /// <summary>
        /// This method will perform an asynchronous REST request to the Bing Maps elevation service.
        /// </summary>
        /// <param name="request">The elevation request to be submitted.</param>
        public void CalculateElevationAsync(BingRestElevationRequest request)
        {
            Uri uri = this.BuildElevationRequestUri(request);
            // The elevation type travels with the request so the completion handler knows whether
            // to build sea-level or elevation results.
            SubmitWebClientRequest(uri, "Elevation", this.OnCalculateElevationCompleted, new object[] { request.ElevationType, request.UserData });
        }

        /// <summary>
        /// Raises the <see cref="E:CalculateElevationCompleted"/> event.
        /// </summary>
        /// <param name="sender">The object sender.</param>
        /// <param name="e">The <see cref="DownloadStringCompletedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCalculateElevationCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // The handler is detached first so each WebClient reports at most once.
            DisposeWebClient(sender, this.OnCalculateElevationCompleted);

            if (e.Error == null)
            {
                Response response = DeserializeResponse(e.Result);

                if (IsResponseValid(response))
                {
                    // The user state is the two-element array built in CalculateElevationAsync:
                    // index 0 is the elevation type and index 1 is the caller's UserData.
                    object[] userState = (object[])e.UserState;
                    BingRestElevationRequestType elevationType = (BingRestElevationRequestType)userState[0];

                    // Sea-level results fill the second argument of the event args and leave the
                    // elevation array null; all other types do the reverse.
                    if (elevationType == BingRestElevationRequestType.SeaLevel)
                    {
                        SeaLevelData[] data = new SeaLevelData[response.ResourceSets[0].Resources.Length];
                        for (int i = 0; i < data.Length; i++)
                        {
                            // A resource of another type becomes a null entry, but the array keeps
                            // the same length as the resources.
                            data[i] = response.ResourceSets[0].Resources[i] as SeaLevelData;
                        }
                        this.OnCalculateElevationCompleted(new BingRestElevationCompletedEventArgs(null, data, userState[1]));
                    }
                    else
                    {
                        ElevationData[] data = new ElevationData[response.ResourceSets[0].Resources.Length];
                        for (int i = 0; i < data.Length; i++)
                        {
                            data[i] = response.ResourceSets[0].Resources[i] as ElevationData;
                        }
                        this.OnCalculateElevationCompleted(new BingRestElevationCompletedEventArgs(data, null, userState[1]));
                    }
                }
            }
            else
            {
                this.OnCalculateElevationError(new BingRestCalculateElevationErrorEventArgs(e.Error));
            }
        }

        /// <summary>
        /// Builds the elevation request URI.
        /// </summary>
        /// <param name="request">The elevation request.</param>
        /// <returns>The URI.</returns>
        protected virtual Uri BuildElevationRequestUri(BingRestElevationRequest request)
        {
            StringBuilder options = new StringBuilder();

            switch (request.ElevationType)
            {
                case BingRestElevationRequestType.List:
                    options.Append("pts=" + GetPointsString(request.Points));
                    break;
                case BingRestElevationRequestType.Polyline:
                    options.Append("pts=" + GetPointsString(request.Points));
                    options.Append("&samp=" + request.Samples);
                    break;
                case BingRestElevationRequestType.Bounds:
                    // Bounds are written as south,west,north,east using the invariant culture, for
                    // example "45.1,-122.5,45.2,-122.4", so decimal commas from the user's culture
                    // cannot break the list.
                    options.Append("bounds=" + request.Bounds.South.ToString(CultureInfo.InvariantCulture) + "," + request.Bounds.West.ToString(CultureInfo.InvariantCulture) + ","
                        + request.Bounds.North.ToString(CultureInfo.InvariantCulture) + "," + request.Bounds.East.ToString(CultureInfo.InvariantCulture));
                    options.Append("&rows=" + request.Rows);
                    options.Append("&cols=" + request.Columns);
                    break;
                case BingRestElevationRequestType.SeaLevel:
                    options.Append("pts=" + GetPointsString(request.Points));
                    break;
            }

            // The hts option is sent only for non-sea-level requests and only when a heights type
            // is chosen.
            if (request.ElevationType != BingRestElevationRequestType.SeaLevel && request.HeightsType != ElevationHeightsType.None)
            {
                options.Append("&hts=" + request.HeightsType.ToString());
            }

            options.Append("&key=" + this.ApplicationId ?? string.Empty);

            string serviceUri = ElevationServiceUri;
            serviceUri = serviceUri.Replace("{type}", request.ElevationType.ToString());
            serviceUri = serviceUri.Replace("{options}", options.ToString());

            return new Uri(serviceUri);
        }

        /// <summary>
        /// Converts list of points to a REST friendly string.
        /// </summary>
        /// <param name="points">The points collection.</param>
        /// <returns>The points collection.</returns>
        protected virtual string GetPointsString(List<Location> points)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < points.Count; i++)
            {
                Location point = points[i];
                // Points are joined with commas. Each point is itself "lat,lon", so two points
                // give four comma-separated numbers. An empty list gives an empty string.
                if (i > 0)
                {
                    sb.Append(",");
                }

                string restrictedLocation = GetRestrictedUserLocation(point);
                sb.Append(restrictedLocation);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Raises the <see cref="CalculateElevationCompleted"/> event.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnCalculateElevationCompleted(BingRestElevationCompletedEventArgs e)
        {
            if (this.CalculateElevationCompleted != null)
            {
                this.CalculateElevationCompleted(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="CalculateElevationError"/> event.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnCalculateElevationError(BingRestCalculateElevationErrorEventArgs e)
        {
            if (this.CalculateElevationError != null)
            {
                this.CalculateElevationError(this, e);
            }
        }

        private string applicationId;
        private bool disposed;
        private bool raiseSpatialReferenceChanged = true;
        private Dictionary<string, string> mapModeSource = new Dictionary<string, string>();
        private MercatorProjection projection = new MercatorProjection();

        /// <summary>
        /// Initializes a new instance of the <see cref="BingRestMapProvider" /> class.
        /// The default constructor. Creates road mode source with unspecified application id.
        /// </summary>
        public BingRestMapProvider()
            : this(MapMode.Road, true, null, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BingRestMapProvider" /> class.
        /// This constructor creates a BingRest map provider with the specified map mode and application id.
        /// </summary>
        /// <param name="applicationId">The ApplicationId.</param>
        public BingRestMapProvider(string applicationId)
            : this(MapMode.Road, true, applicationId, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BingRestMapProvider" /> class.
        /// This constructor creates a BingRest map provider with the specified map mode and application id.
        /// </summary>
        /// <param name="mode">The map mode.</param>
        /// <param name="labelVisible">if set to <c>true</c> [label visible].</param>
        /// <param name="applicationId">The ApplicationId.</param>
        public BingRestMapProvider(MapMode mode, bool labelVisible, string applicationId)
            : this(mode, labelVisible, applicationId, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BingRestMapProvider" /> class.
        /// This constructor creates a BingRest map provider with the specified map mode and ApplicationId.
        /// </summary>
        /// <param name="mode">The map mode.</param>
        /// <param name="labelVisible">if set to <c>true</c> [label visible].</param>
        /// <param name="applicationId">The ApplicationId.</param>
        /// <param name="useSession">Indicates if session usage should be enabled.</param>
        public BingRestMapProvider(MapMode mode, bool labelVisible, string applicationId, bool useSession)
        {
            this.applicationId = applicationId;

            var road = new BingRestRoadSource(this.applicationId);
            this.AddMapSource(road, MapMode.Road, false);

            var aerial = new BingRestAerialSource(applicationId);
            this.AddMapSource(aerial, MapMode.Aerial, false);

            var aerialLabel = new BingRestAerialLabelSource(applicationId);
            this.AddMapSource(aerialLabel, MapMode.Aerial, true);

            var birdseye = new BingRestBirdsEyeSource(applicationId);
            // The bird's-eye sources receive a back reference to this provider, unlike the road
            // and aerial sources.
            birdseye.Provider = this;
            this.AddMapSource(birdseye, MapMode.Birdseye, false);

            var birdseyeLabel = new BingRestBirdsEyeLabelSource(applicationId);
            birdseyeLabel.Provider = this;
            this.AddMapSource(birdseyeLabel, MapMode.Birdseye, true);

            this.SetupCommands();

            // UseSession is set after all sources are added so that UseSessionChanged reaches
            // every one of them.
            this.UseSession = useSession;
            this.Mode = mode;
            this.IsLabelVisible = labelVisible;

            // The dependency property callbacks fire only when a value differs from its default.
            // Constructing with Road and labels visible would therefore never select a source, so
            // the initial source is applied explicitly here.
            this.OnMapModeChanged(mode, mode, true);
        }

        /// <summary>
        /// Gets or sets the Application ID.
        /// </summary>
        /// <value>The application ID.</value>
        public string ApplicationId
        {
            get
            {
                return this.applicationId;
            }
            set
            {
                this.applicationId = value;

                // Every source gets the new key as well, since each one was created with the
                // constructor's id.
                foreach (BingRestBaseMapSource source in this.MapSources.Values)
                {
                    source.ApplicationId = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the street names should be visible. This is a dependency property.
        /// </summary>
        /// <value><c>true</c> if the street names are visible; otherwise, <c>false</c>. The default value is true.</value>
        public bool IsLabelVisible
        {
            get
            {
                return (bool)this.GetValue(IsLabelVisibleProperty);
            }
            set
            {
                this.SetValue(IsLabelVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets value indicating which specific type of map to display. This is a dependency property. 
        /// </summary>
        /// <value>The current mode.</value>
        public MapMode Mode
        {
            get
            {
                return (MapMode)this.GetValue(ModeProperty);
            }
            set
            {
                this.SetValue(ModeProperty, value);
            }
        }

        /// <summary>
        /// Gets the spatial reference that describes the transformation to be used to transform
        /// points on the map from one coordinate system to another. 
        /// </summary>
        /// <value>The spatial reference.</value>
        public override ISpatialReference SpatialReference
        {
            get
            {
                if (this.Mode == MapMode.Birdseye)
                {
                    // A bird's-eye source without a projection falls back to the shared Mercator
                    // projection.
                    BingRestBirdsEyeSource source = this.CurrentSource as BingRestBirdsEyeSource;
                    if (source != null && source.BingBirdsEyeProjection != null)
                    {
                        return source.BingBirdsEyeProjection;
                    }
                    else
                    {
                        return this.projection;
                    }

                }
                else
                {
                    return this.projection;
                }
            }
        }

        /// <summary>
        /// Gets or sets the indication if session should be used.
        /// </summary>
        public bool UseSession
        {
            get
            {
                return (bool)this.GetValue(UseSessionProperty);
            }
            set
            {
                this.SetValue(UseSessionProperty, value);
            }
        }

        /// <summary>
        /// Applies the source modes. Allows derived classes to propagate additional modes.
        /// </summary>
        /// <param name="clone">The target object, that should accept the current mode configuration.</param>
        /// <param name="uniqueId">The unique id of the source.</param>
        public override void SetMapSourceToClone(MapProviderBase clone, string uniqueId)
        {
            BingRestMapProvider providerClone = clone as BingRestMapProvider;

            if (providerClone != null)
            {
                MapMode currentMode = this.Mode;
                bool currentIsLabelVisible = this.IsLabelVisible;

                // Bird's-eye is never carried over to a clone; it falls back to Aerial. The two
                // guards below write only changed values, so no callbacks fire unless something
                // actually differs.
                var newMode = currentMode == MapMode.Birdseye ? MapMode.Aerial : currentMode;

                if (providerClone.Mode != newMode)
                {
                    providerClone.Mode = newMode;
                }

                if (providerClone.IsLabelVisible != currentIsLabelVisible)
                {
                    providerClone.IsLabelVisible = currentIsLabelVisible;
                }
            }
        }

        /// <summary>
        /// Clones the map provider.
        /// </summary>
        /// <returns>The clone.</returns>
        public object Clone()
        {
            var initialMode = this.Mode;
            // Same rule as SetMapSourceToClone: a bird's-eye provider is cloned as Aerial with the
            // same label setting and application id.
            var mode = initialMode == MapMode.Birdseye ? MapMode.Aerial : initialMode;

            var map = new BingRestMapProvider(mode, this.IsLabelVisible, this.ApplicationId);

            this.InheritParameters(map);

            return map;
        }

        /// <summary>
        /// Applies the source modes. Allows derived classes to propagate additional modes.
        /// </summary>
        /// <param name="uniqueId">The unique id of the source.</param>
        /// <returns>The matching unique id.</returns>
        protected override string ApplySourceModes(string uniqueId)
        {
            IMapSource rawSource;
            // Maps a requested source to its labelled or unlabelled variant according to
            // IsLabelVisible. Ids that are not found, and road sources, go to the base
            // implementation.
            if (this.MapSources.TryGetValue(uniqueId, out rawSource))
            {
                if (rawSource is BingRestAerialSource)
                {
                    if (this.IsLabelVisible)
                    {
                        return typeof(BingRestAerialLabelSource).FullName;
                    }
                    else
                    {
                        return typeof(BingRestAerialSource).FullName;
                    }
                }
                else if (rawSource is BingRestBirdsEyeSource)
                {
                    if (this.IsLabelVisible)
                    {
                        return typeof(BingRestBirdsEyeLabelSource).FullName;
                    }
                    else
                    {
                        return typeof(BingRestBirdsEyeSource).FullName;
                    }
                }
                else
                {
                    return base.ApplySourceModes(uniqueId);
                }
            }

            return base.ApplySourceModes(uniqueId);
        }

        /// <summary>
        /// Releases resources used by the current instance of the <see cref="BingRestMapProvider" /> class.
        /// </summary>
        /// <param name="disposing">The value specifying whether called from Dispose or from Finalize.</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Only a bird's-eye current source is subscribed to CenterChanged (see
                    // OnPreviewSourceChanged), so only it needs detaching.
                    BingRestBirdsEyeSource birdsEyeSource = this.CurrentSource as BingRestBirdsEyeSource;
                    if (birdsEyeSource != null && this.TilePresenter != null && this.TilePresenter.MapControl != null)
                    {
                        this.TilePresenter.MapControl.CenterChanged -= birdsEyeSource.MapControl_CenterChanged;
                    }

                    // Undoes the InitializationFaulted subscriptions made in AddMapSource.
                    foreach (TiledMapSource source in this.MapSources.Values)
                    {
                        source.InitializationFaulted -= this.SourceInitializationFaulted;
                    }
                }

                base.Dispose(disposing);
            }

            // Set even when the body is skipped, so repeated Dispose calls do nothing.
            this.disposed = true;
        }

        /// <summary>
        /// Notifies the provider, that a new source will be applied.
        /// </summary>
        /// <param name="source">The new source.</param>
        /// <returns>A value indicating whether the change will be allowed or not.</returns>
        protected override bool OnPreviewSourceChange(IMapSource source)
        {
            BingRestBirdsEyeSource oldBirdseye = this.CurrentSource as BingRestBirdsEyeSource;
            if (oldBirdseye != null)
            {
                // The outgoing bird's-eye source stops tracking map center changes before the
                // switch; this pairs with the subscription in OnPreviewSourceChanged.
                this.TilePresenter.MapControl.CenterChanged -= oldBirdseye.MapControl_CenterChanged;
            }

            return base.OnPreviewSourceChange(source);
        }

        /// <summary>
        /// Gets notification, after a source was changed.
        /// </summary>
        /// <param name="source">The source that will be set to MapSource.</param>
        protected override void OnPreviewSourceChanged(IMapSource source)
        {
            BingRestBirdsEyeSource newBirdseye = source as BingRestBirdsEyeSource;
            if (newBirdseye != null)
            {
                // The new bird's-eye source follows center changes while it is current.
                this.TilePresenter.MapControl.CenterChanged += newBirdseye.MapControl_CenterChanged;
            }
        }

        /// <summary>
        /// Sets the state of the command.
        /// </summary>
        /// <param name="uniqueId">The unique id of the used source.</param>
        protected override void SetCommandState(string uniqueId)
        {
            string newMode = uniqueId;
            // The labels toggle is shown as selected only when a labelled aerial or bird's-eye
            // source is active.
            var aerial = uniqueId == typeof(BingRestAerialLabelSource).FullName || uniqueId == typeof(BingRestBirdsEyeLabelSource).FullName;

            // Labelled ids are mapped to their unlabelled types because the mode commands are
            // registered with the unlabelled type names.
            if (uniqueId == typeof(BingRestAerialLabelSource).FullName)
            {
                newMode = typeof(BingRestAerialSource).FullName;
            }
            else if (uniqueId == typeof(BingRestBirdsEyeLabelSource).FullName)
            {
                newMode = typeof(BingRestBirdsEyeSource).FullName;
            }

            foreach (CommandDescription command in this.Commands)
            {
                string parameter = command.CommandParameter as string;

                if (!string.IsNullOrEmpty(parameter))
                {
                    if (parameter == newMode)
                    {
                        command.IsSelected = true;
                    }
                    else if (parameter == "ChangeModeCommand")
                    {
                        command.IsSelected = aerial;
                    }
                    else
                    {
                        command.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the value of the MapSource property has changed.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        protected override void TilePresenterMapSourceChanged(object sender, SourceChangedEventArgs e)
        {
            // Raises the notification at most once per mode change. OnMapModeChanged re-arms the
            // flag before each source switch that needs it.
            if (this.raiseSpatialReferenceChanged)
            {
                this.RaiseSpatialReferenceChanged();
                this.raiseSpatialReferenceChanged = false;
            }
        }

        private static void IsLabelVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            BingRestMapProvider mapProvider = source as BingRestMapProvider;
            if (mapProvider != null)
            {
                // The mode itself is unchanged; passing true makes OnMapModeChanged treat a label
                // change in bird's-eye as a projection change.
                mapProvider.OnMapModeChanged(mapProvider.Mode, mapProvider.Mode, true);
            }
        }

        private static void ModeChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            BingRestMapProvider mapProvider = source as BingRestMapProvider;
            if (mapProvider != null)
            {
                mapProvider.OnMapModeChanged((MapMode)eventArgs.OldValue, (MapMode)eventArgs.NewValue, false);
            }
        }

        private static void UseSessionChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            BingRestMapProvider mapProvider = source as BingRestMapProvider;
            if (mapProvider != null)
            {
                // Propagates the setting to every registered source.
                foreach (BingRestBaseMapSource mapSource in mapProvider.MapSources.Values)
                {
                    mapSource.UseSession = mapProvider.UseSession;
                }
            }
        }

        private static string GetModeName(MapMode mode, bool labelVisible)
        {
            // Road has no label variant, so its key always ends in "_False". For example, Road
            // with labels on gives "Road_False", and Aerial with labels on gives "Aerial_True".
            return mode.ToString() + "_" + (mode == MapMode.Road ? false.ToString() : labelVisible.ToString());
        }

        private static Response DeserializeResponse(string downloadedString)
        {
            Response response = null;
            using (MemoryStream strm = new MemoryStream(Encoding.UTF8.GetBytes(downloadedString)))
            {
                // Malformed JSON yields null instead of throwing, and IsResponseValid then rejects
                // it.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Response));
                try
                {
                    response = serializer.ReadObject(strm) as Response;
                }
                catch (SerializationException) { }
            }

            return response;
        }

        private static bool IsResponseValid(Response response)
        {
            // A response is valid only if its first resource set has at least one resource;
            // callers index [0] only after this check.
            bool result = response != null && response.ResourceSets != null && response.ResourceSets.Length > 0 &&
                            response.ResourceSets[0].Resources != null && response.ResourceSets[0].Resources.Length > 0;

            return result;
        }

        private static string GetRestrictedUserLocation(Location location)
        {
            string restrictedLocation;

            // Six fixed decimals in the invariant culture, so 47.6097 becomes "47.609700" and the
            // separator is always a dot.
            restrictedLocation = location.Latitude.ToString("F6", CultureInfo.InvariantCulture) + "," + location.Longitude.ToString("F6", CultureInfo.InvariantCulture);
            return restrictedLocation;
        }

        private static void SubmitWebClientRequest(Uri uri, string serviceName, DownloadStringCompletedEventHandler downStringCompletedHandler, object userToken = null)
        {
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadStringCompleted += downStringCompletedHandler;

                // The user token is passed only when present, and it comes back to the completion
                // handler as e.UserState.
                if (userToken != null)
                {
                    webClient.DownloadStringAsync(uri, userToken);
                }
                else
                {
                    webClient.DownloadStringAsync(uri);
                }
            }
            catch (ArgumentException ex)
            {
                // Synchronous failures from starting the download are rethrown as
                // ArgumentException prefixed with the service name, with the original exception
                // kept as the inner exception.
                throw new ArgumentException(string.Format("{0} service Exception: {1}", serviceName, ex.Message), ex);
            }
            catch (WebException ex)
            {
                throw new ArgumentException(string.Format("{0} service Exception: {1}", serviceName, ex.Message), ex);
            }
        }

        private static void DisposeWebClient(object sender, DownloadStringCompletedEventHandler handler)
        {
            WebClient wc = (WebClient)sender;
            // Detaches the completion handler so the finished WebClient no longer references this
            // provider.
            wc.DownloadStringCompleted -= handler;
        }

        private void AddMapSource(BingRestBaseMapSource source, MapMode mode, bool labelVisible)
        {
            source.InitializationFaulted += new EventHandler<InitializationFaultEventArgs>(this.SourceInitializationFaulted);
            // Dictionary.Add throws on a duplicate UniqueId, so each source type can be registered
            // only once.
            this.MapSources.Add(source.UniqueId, source);

            // Maps the mode and label key to the source id so OnMapModeChanged can find the tile
            // source. Adding a second source with the same key would silently overwrite the first.
            this.mapModeSource[GetModeName(mode, labelVisible)] = source.UniqueId;
        }

        private void OnMapModeChanged(MapMode oldMode, MapMode newMode, bool labelVisibilityChanged)
        {
            string uniqueId;
            string modeName = GetModeName(newMode, this.IsLabelVisible);

            if (this.mapModeSource.TryGetValue(modeName, out uniqueId))
            {
                // Only entering or leaving bird's-eye, or changing labels while in bird's-eye, can
                // change the spatial reference, because only the bird's-eye source supplies its
                // own projection. Every other switch keeps the shared Mercator projection, so the
                // flag is cleared to avoid a needless notification.
                if ((oldMode != MapMode.Birdseye && newMode == MapMode.Birdseye)
                    || (oldMode == MapMode.Birdseye && newMode != MapMode.Birdseye)
                    || (oldMode == MapMode.Birdseye && newMode == MapMode.Birdseye && labelVisibilityChanged == true))
                {
                    // Read by TilePresenterMapSourceChanged once SetMapSource below replaces the
                    // tile source, so it must be set before that call.
                    this.raiseSpatialReferenceChanged = true;
                }
                else
                {
                    this.raiseSpatialReferenceChanged = false;
                }

                // Command availability depends on Mode (for example, the labels command is
                // disabled in Road), so WPF is asked to requery CanExecute.
                CommandManager.InvalidateRequerySuggested();
                this.SetMapSource(uniqueId);
            }
        }

        private void SetupCommands()
        {
            // Existing bindings are cleared so the commands are registered only once.
            this.CommandBindingCollection.Clear();

            string resourceAssembly = AssemblyHelper.SimpleName;

            this.RegisterSetSourceCommand(typeof(BingRestRoadSource), LocalizationManager.GetString("MapRoadCommand"), null, new Uri("/" + resourceAssembly + ";component/themes/road.png", UriKind.RelativeOrAbsolute), this.CanExecuteChangeSourceCommand, this.ExecuteChangeSourceCommand);
            this.RegisterSetSourceCommand(typeof(BingRestAerialSource), LocalizationManager.GetString("MapAerialCommand"), null, new Uri("/" + resourceAssembly + ";component/themes/aerial.png", UriKind.RelativeOrAbsolute), this.CanExecuteChangeSourceCommand, this.ExecuteChangeSourceCommand);
            this.RegisterSetSourceCommand(typeof(BingRestBirdsEyeSource), LocalizationManager.GetString("MapBirdseyeCommand"), null, new Uri("/" + resourceAssembly + ";component/themes/birdeye.png", UriKind.RelativeOrAbsolute), this.CanExecuteChangeSourceCommand, this.ExecuteChangeSourceCommand);

            CommandDescription labelsCommand = new CommandDescription
            {
                Command = new RoutedUICommand(LocalizationManager.GetString("MapLabelsVisibleCommand"), "ChangeModeCommand", typeof(BingRestMapProvider)),
                CommandParameter = "ChangeModeCommand"
            };
            this.Commands.Add(labelsCommand);
            this.CommandBindingCollection.Add(new CommandBinding(labelsCommand.Command, this.ExecuteChangeModeCommand, this.CanExecuteChangeModeCommand));
        }

        private void CanExecuteChangeSourceCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.TilePresenter != null && this.TilePresenter.MapControl != null)
            {
                string mode = e.Parameter as string;
                // A null or non-string parameter leaves CanExecute unchanged, which defaults to
                // false.
                if (mode != null)
                {
                    if (mode == typeof(BingRestAerialSource).FullName || mode == typeof(BingRestRoadSource).FullName)
                    {
                        e.CanExecute = true;
                    }
                    else if (mode == typeof(BingRestBirdsEyeSource).FullName || mode == typeof(BingRestBirdsEyeLabelSource).FullName)
                    {
                        // Bird's-eye can be chosen only at zoom level 19 or closer.
                        e.CanExecute = this.TilePresenter.MapControl.ZoomLevel >= 19;
                    }
                    else
                    {
                        e.CanExecute = true;
                    }
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ExecuteChangeSourceCommand(object sender, ExecutedRoutedEventArgs e)
        {
            string mode = e.Parameter as string;

            if (mode != null)
            {
                if (mode == typeof(BingRestAerialSource).FullName)
                {
                    this.Mode = MapMode.Aerial;
                }
                else if (mode == typeof(BingRestRoadSource).FullName)
                {
                    this.Mode = MapMode.Road;
                }
                else if (mode == typeof(BingRestBirdsEyeSource).FullName)
                {
                    this.Mode = MapMode.Birdseye;
                }
            }
        }

        private void CanExecuteChangeModeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Labels cannot be toggled in Road mode because Road has no labelled source.
            e.CanExecute = this.Mode != MapMode.Road;
        }

        private void ExecuteChangeModeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var button = e.OriginalSource as RadToggleButton;

            if (button != null)
            {
                // The toggle's checked state drives the label setting; an indeterminate (null)
                // state hides labels.
                this.IsLabelVisible = button.IsChecked ?? false;
            }
        }

        /// <summary>
        /// This event is raised when an error occurred while executing a search location RESTful request.
        /// </summary>
        public event EventHandler<BingRestSearchLocationErrorEventArgs> SearchLocationError;

        /// <summary>
        /// This event is raised when a search location RESTful request is completed and no error occurred on
        /// executing it.
        /// </summary>
        public event EventHandler<BingRestSearchLocationCompletedEventArgs> SearchLocationCompleted;

        /// <summary>
        /// This method will perform an asynchronous REST request to the Bing Maps search location service.
        /// </summary>
        /// <param name="request">The search location request to be submitted.</param>
        public void SearchLocationAsync(BingRestSearchLocationRequest request)
        {
            Uri uri = this.BuildSearchLocationRequestUri(request);
            SubmitWebClientRequest(uri, "Search", this.OnSearchRequestCompleted, request.UserData);
        }

        /// <summary>
        /// Raises the <see cref="E:SearchLocationCompleted"/> event.
        /// </summary>
        /// <param name="sender">The object sender.</param>
        /// <param name="e">The <see cref="DownloadStringCompletedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnSearchRequestCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            DisposeWebClient(sender, this.OnSearchRequestCompleted);

            if (e.Error == null)
            {
                Response response = DeserializeResponse(e.Result);

                if (IsResponseValid(response))
                {
                    Telerik.Windows.Controls.DataVisualization.Map.BingRest.Location[] locations = new Telerik.Windows.Controls.DataVisualization.Map.BingRest.Location[response.ResourceSets[0].Resources.Length];

                    for (int i = 0; i < locations.Length; i++)
                    {
                        locations[i] = response.ResourceSets[0].Resources[i] as Telerik.Windows.Controls.DataVisualization.Map.BingRest.Location;
                    }

                    this.OnSearchLocationCompleted(new BingRestSearchLocationCompletedEventArgs(locations, e.UserState));
                }
                else
                {
                    // A response that parses but has no resources is reported as a not-found web
                    // error, so subscribers see the same error type as a real HTTP failure.
                    this.OnSearchLocationError(new BingRestSearchLocationErrorEventArgs(new WebException("The remote server returned an error: (404) Not Found.")));
                }
            }
            else
            {
                this.OnSearchLocationError(new BingRestSearchLocationErrorEventArgs(e.Error));
            }
        }

        /// <summary>
        /// Builds the search location request URI.
        /// </summary>
        /// <param name="request">The search location request.</param>
        /// <returns>The URI.</returns>
        protected virtual Uri BuildSearchLocationRequestUri(BingRestSearchLocationRequest request)
        {
            StringBuilder options = new StringBuilder();

            // The maximum result count is taken from the options' Count.
            options.Append("maxResults=" + request.SearchLocationOptions.Count);

            if (request.Culture != null)
            {
                options.Append("&culture=" + request.Culture.TwoLetterISOLanguageName);
            }

            // A location equal to Location.Empty is treated as "no user location" and is omitted
            // from the query.
            if (request.CurrentLocation != Location.Empty)
            {
                options.Append("&userLocation=" + GetRestrictedUserLocation(request.CurrentLocation));
            }

            // A null or whitespace-only IP is omitted.
            if (request.CurrentIP != null && !string.IsNullOrEmpty(request.CurrentIP.Trim()))
            {
                options.Append("&userIp=" + request.CurrentIP);
            }

            if (request.SearchLocationOptions.QueryParse == true)
            {
                options.Append("&include=queryParse");
            }
        
            options.Append("&distanceUnit=" + request.DistanceUnit.ToString());
           
            options.Append("&key=" + this.ApplicationId ?? string.Empty);

            string serviceUri = SearchLocationServiceUri;
            // The query is escaped as a path segment, so spaces and slashes in the user's text
            // cannot change the URI structure.
            serviceUri = serviceUri.Replace("{query}", Uri.EscapeDataString(request.Query));
            serviceUri = serviceUri.Replace("{options}", options.ToString());

            return new Uri(serviceUri);
        }

        /// <summary>
        /// Raises the <see cref="E:SearchLocationCompleted"/> event.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnSearchLocationCompleted(BingRestSearchLocationCompletedEventArgs e)
        {
            if (this.SearchLocationCompleted != null)
            {
                this.SearchLocationCompleted(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="SearchLocationError"/> event.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnSearchLocationError(BingRestSearchLocationErrorEventArgs e)
        {
            if (this.SearchLocationError != null)
            {
                this.SearchLocationError(this, e);
            }
        }

        /// <summary>
        /// This event is raised when a route request is completed and no error occurred on
        /// executing it.
        /// </summary>
        public event EventHandler<BingRestRoutingCompletedEventArgs> CalculateRouteCompleted;
        /// <summary>
        /// This event is raised when an error occurred while executing  a route request.
        /// </summary>
        public event EventHandler<BingRestCalculateRouteErrorEventArgs> CalculateRouteError;
        /// <summary>
        /// This method will perform an asynchronous REST request to the Bing Maps routing service.
        /// </summary>
        /// <param name="request">The route request to be submitted.</param>
        public void CalculateRouteAsync(BingRestRouteRequest request)
        {
            Uri uri = this.BuildRoutingRequestUri(request);
            SubmitWebClientRequest(uri, "Route", this.OnCalculateRouteCompleted, request.UserData);
        }

        /// <summary>
        /// Raises the <see cref="E:CalculateRouteCompleted"/> event.
        /// </summary>
        /// <param name="sender">The object sender.</param>
        /// <param name="e">The <see cref="DownloadStringCompletedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCalculateRouteCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            DisposeWebClient(sender, this.OnCalculateRouteCompleted);

            if (e.Error == null)
            {
                Response response = DeserializeResponse(e.Result);

                if (IsResponseValid(response))
                {
                    // Only the first resource is used as the route; any further resources are
                    // ignored.
                    Telerik.Windows.Controls.DataVisualization.Map.BingRest.Route route = response.ResourceSets[0].Resources[0] as Telerik.Windows.Controls.DataVisualization.Map.BingRest.Route;
                    this.OnCalculateRouteCompleted(new BingRestRoutingCompletedEventArgs(route, e.UserState));
                }
            }
            else
            {
                this.OnCalculateRouteError(new BingRestCalculateRouteErrorEventArgs(e.Error));
            }
        }

        /// <summary>
        /// Builds the routing request URI.
        /// </summary>
        /// <param name="request">The route request.</param>
        /// <returns>The URI.</returns>
        protected virtual Uri BuildRoutingRequestUri(BingRestRouteRequest request)
        {
            StringBuilder options = new StringBuilder();

            options.Append("distanceUnit=" + request.DistanceUnit);

            if (request.Culture != null)
            {
                options.Append("&culture=" + request.Culture.TwoLetterISOLanguageName);
            }

            if (request.CurrentLocation != Location.Empty)
            {
                options.Append("&userLocation=" + GetRestrictedUserLocation(request.CurrentLocation));
            }

            if (request.CurrentIP != null && !string.IsNullOrEmpty(request.CurrentIP.Trim()))
            {
                options.Append("&userIp=" + request.CurrentIP);
            }

            options.Append("&routeAttributes=" + request.Options.GetRouteAttributesString());

            // Optimization and avoidance are added only for non-walking modes.
            if (request.Options.Mode != BingRestTravelMode.Walking)
            {
                options.Append("&optimize=" + request.Options.Optimization);

                if (request.Options.RouteAvoidance != RouteAvoidance.None)
                {
                    options.Append("&avoid=" + request.Options.RouteAvoidance);
                }
            }

            for (int i = 0; i < request.Waypoints.Count; i++)
            {
                // Waypoints are numbered from zero in list order, for example
                // "&waypoint.0=...&waypoint.1=...", so their order sets the route order.
                options.Append("&waypoint." + i + "=" + Uri.EscapeDataString(request.Waypoints[i].ToString(CultureInfo.InvariantCulture)));
            }

            options.Append("&key=" + this.ApplicationId ?? string.Empty);

            string serviceUri = RouteServiceUri;
            // The travel mode's enum name becomes the path segment of the route URI.
            serviceUri = serviceUri.Replace("{mode}", request.Options.Mode.ToString());
            serviceUri = serviceUri.Replace("{options}", options.ToString());

            return new Uri(serviceUri);
        }

        /// <summary>
        /// Raises the <see cref="CalculateRouteCompleted"/> event.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnCalculateRouteCompleted(BingRestRoutingCompletedEventArgs e)
        {
            if (this.CalculateRouteCompleted != null)
            {
                this.CalculateRouteCompleted(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="CalculateRouteError"/> event.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnCalculateRouteError(BingRestCalculateRouteErrorEventArgs e)
        {
            if (this.CalculateRouteError != null)
            {
                this.CalculateRouteError(this, e);
            }
        }
    }
}
