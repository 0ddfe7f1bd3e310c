/*
 * Builds a ServerItem and passes null for both base constructor arguments.
 */
namespace ArtOfTest.WebAii.Design.UI.SourceControl
{
    class DummyServerItem : ServerItem
    {
        public DummyServerItem() : base(null, null)
        {
        }
    }
}
