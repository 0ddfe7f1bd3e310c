using System.Runtime.InteropServices;

namespace WaiiDef
{
    /// <summary>
    /// The service the package offers for its test type (ProvideServiceForTestType): the IDE's test tools ask for it
    /// to reach the test type's UI provider, and asking for it loads the package (WebAiiVSIP.Instance).
    /// </summary>
    [Guid("0f1c5c2e-4d8e-4a4b-9b57-2f6d3c1e8a41")]
    [ComVisible(true)]
    public interface SWebAiiTestService
    {
    }
}
