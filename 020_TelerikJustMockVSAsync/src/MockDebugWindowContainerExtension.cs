/*
 * Extension methods that give IMockDebugWindowContainer a flat call surface for the mock debug
 * window. Each one passes its arguments unchanged to the same-named method on self.Impl and adds
 * no logic of its own, so behaviour and null handling rest entirely on the Impl object.
 */
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.VS.Async
{
    public static class MockDebugWindowContainerExtension
    {
        /// <summary>
        /// insertNewLine defaults to true and is forwarded as is; a caller passes false explicitly
        /// to change it.
        /// </summary>
        public static void AppendTraceMessage(this IMockDebugWindowContainer self, string traceMessage, bool insertNewLine = true)
        {
            self.Impl.AppendTraceMessage(traceMessage, insertNewLine);
        }

        public static void ClearTraceMessages(this IMockDebugWindowContainer self)
        {
            self.Impl.ClearTraceMessages();
        }

        /// <summary>
        /// The same repositoryId and repositoryPath pair is also passed to RemoveRepository,
        /// AddMock, AddMockInvocation and UpdateMock.
        /// </summary>
        public static void AddRepository(this IMockDebugWindowContainer self, int repositoryId, string repositoryPath, MethodMock methodInfo)
        {
            self.Impl.AddRepository(repositoryId, repositoryPath, methodInfo);
        }

        public static void RemoveRepository(this IMockDebugWindowContainer self, int repositoryId, string repositoryPath)
        {
            self.Impl.RemoveRepository(repositoryId, repositoryPath);
        }

        public static void RemoveAllRepositories(this IMockDebugWindowContainer self)
        {
            self.Impl.RemoveAllRepositories();
        }

        public static void ResetMockRepositoryViewDetails(this IMockDebugWindowContainer self)
        {
            self.Impl.ResetMockRepositoryViewDetails();
        }

        public static void AddMock(this IMockDebugWindowContainer self, int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            self.Impl.AddMock(repositoryId, repositoryPath, mock, argumentMatchers);
        }

        public static void AddMockInvocation(this IMockDebugWindowContainer self, int repositoryId, string repositoryPath, Mock mock, Invocation invocation)
        {
            self.Impl.AddMockInvocation(repositoryId, repositoryPath, mock, invocation);
        }

        public static void UpdateMock(this IMockDebugWindowContainer self, int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            self.Impl.UpdateMock(repositoryId, repositoryPath, mock, argumentMatchers);
        }

        /// <summary>
        /// When only show is given, the forwarded text is the connecting message and showProgress
        /// is true.
        /// </summary>
        public static void ShowWaitPane(this IMockDebugWindowContainer self, bool show, string text = "Connecting to service, please wait...", bool showProgress = true)
        {
            self.Impl.ShowWaitPane(show, text, showProgress);
        }
    }
}
