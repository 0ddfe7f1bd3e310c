/*
 * Names the integer IDs of resource entries the package reads: test name, description, icon,
 * editor caption, settings and load key.
 */
using System.Linq;

namespace ArtOfTest.WebAiiVSIP
{
    enum ResourceIds
    {
        //These values from Resource.resx
        WebAiiTestName = 101,
        WebAiiTestDescription = 102,
        WebAiiTestIcon = 103,
        WebAiiEditorCaption = 104,
        TestStudioSettings = 114,
        WebAiiPackageLoadKey = 604
    }
}
