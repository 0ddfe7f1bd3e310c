/*
 * Marks whether a trial is new, existing or expired.
 */
using System.Windows.Forms;
using System.ServiceModel;

namespace ArtOfTest.Licensing
{
    enum TrialState
    {
        New = 0,
        Existing,
        Expired
    }
}
