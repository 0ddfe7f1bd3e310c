/*
 * Which results data is shown; the enum is internal because it has no access modifier.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    enum ResultsDataState
    {
        TestsData,
        StepsData,
        ProfilerStepsData,
    }
}
