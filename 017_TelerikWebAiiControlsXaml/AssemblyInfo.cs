using ArtOfTest.WebAii.Silverlight.Attributes;

// The framework registers the XAML element wrappers of the assemblies so marked (their types by XAML tag, which
// CastAs to an interface and the object serializer look up).
[assembly: ContainsSilverlightTypes]
