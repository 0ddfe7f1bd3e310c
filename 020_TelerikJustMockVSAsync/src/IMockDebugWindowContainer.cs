namespace Telerik.JustMock.VS.Async
{
    /// <summary>
    /// A tool window that holds the debug window implementation; the extension methods of
    /// MockDebugWindowContainerExtension forward to its Impl.
    /// </summary>
    public interface IMockDebugWindowContainer : IInterfaceContainer<IMockDebugWindow>
    {
    }
}
