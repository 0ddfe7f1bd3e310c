namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Menu command that adds the current element to the project's elements (the element explorer) as an
    /// independent element of its default type, through the recording manager.
    /// </summary>
    internal class AddToProjectElementsApp : MenuCommandApp
    {
        public AddToProjectElementsApp()
            : base("button01", "Add to Project Elements")
        {
        }

        public override bool Execute()
        {
            Menu.Manager.AddIndependentElement(Menu.CurrentElement.Element, null);
            return false;
        }
    }
}
