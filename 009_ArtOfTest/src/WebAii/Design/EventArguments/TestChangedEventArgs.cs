using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Carries the test that became the host's active test (null when none is).
    /// </summary>
    public class TestChangedEventArgs : EventArgs
    {
        public object NewTest { get; private set; }

        public TestChangedEventArgs(object newTest)
        {
            this.NewTest = newTest;
        }
    }
}
