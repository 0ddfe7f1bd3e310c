namespace ArtOfTest.WebAiiVSIP
{
    using WaiiDef;

    /// <summary>
    /// The test type's UI provider: what the package's OnCreateService gives out for SWebAiiTestService the first time
    /// the IDE asks for the service (asking loads the package). It belongs to the package that made it.
    /// </summary>
    internal sealed class WebAiiTestTuip : SWebAiiTestService
    {
        private readonly WebAiiVSIP _package;

        public WebAiiTestTuip(WebAiiVSIP package)
        {
            _package = package;
        }
    }
}
