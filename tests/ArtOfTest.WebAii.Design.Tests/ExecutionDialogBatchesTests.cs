using System.Linq;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The dialogs of a test's dialog handler steps, as the execution context hands them to the dialog monitor: the
    /// outermost test's batches replace the batch dialogs before them, a nested test's (or logical step's) add to them,
    /// and dialogs added one by one stay.
    /// </summary>
    public class ExecutionDialogBatchesTests
    {
        private class Dialog : IDialog
        {
            public Window Window { get; set; }
            public DialogHandlerDelegate HandlerDelegate { get; set; }
            public DialogCurrentState CurrentState { get; set; }
            public int HandleCount { get; set; }
            public string ErrorText { get; set; }
            public bool IsDialogActive(WindowCollection dialogs) { return false; }
            public void Handle() { }
        }

        private static DialogBatch Batch(params IDialog[] dialogs)
        {
            var batch = new DialogBatch();
            batch.Dialogs.AddRange(dialogs);
            return batch;
        }

        [Fact]
        public void OutermostBatchesReplaceEarlierOnes_NestedOnesAdd_AndSingleDialogsStay()
        {
            var monitor = new DialogMonitor(null);
            IDialog single = new Dialog(), outer = new Dialog(), nested = new Dialog(), next = new Dialog();
            monitor.AddDialog(single);

            monitor.AddDialogBatches(new[] { Batch(outer) }, false);
            monitor.AddDialogBatches(new[] { Batch(nested) }, true);
            Assert.Equal(new[] { single, outer, nested }, monitor.Dialogs.ToArray());

            monitor.AddDialogBatches(new[] { Batch(next) }, false);
            Assert.Equal(new[] { single, next }, monitor.Dialogs.ToArray());

            monitor.RemoveAllBatchDialogs();
            Assert.Equal(new[] { single }, monitor.Dialogs.ToArray());
        }
    }
}
