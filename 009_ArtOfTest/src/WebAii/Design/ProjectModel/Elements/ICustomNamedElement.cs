namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    /// <summary>
    /// An element of the elements collections that has a name of its own, by which the collection
    /// finds it (BaseKeyedCollection.GetItemByName).
    /// </summary>
    internal interface ICustomNamedElement
    {
        string GetCustomName();
    }
}
