/*
 * Declares what a mock debug window offers: a content control, a trace log that can be appended to
 * or cleared, a wait pane, and a view of mock repositories. Each repository is keyed by an integer
 * id plus a path, and it holds mocks, their argument matchers and their recorded invocations.
 */
using Telerik.JustMock.DebugWindow.Service.Model;
using Telerik.JustMock.DebugWindow.Service.Proxy;

namespace Telerik.JustMock.VS.Async
{
    public interface IMockDebugWindow
    {
        MockDebugWindowControl Content { get; }
        void AppendTraceMessage(string traceMessage, bool insertNewLine);
        void ClearTraceMessages();
        void AddRepository(int repositoryId, string repositoryPath, MethodMock methodInfo);
        void RemoveRepository(int repositoryId, string repositoryPath);
        void RemoveAllRepositories();
        void ResetMockRepositoryViewDetails();
        void AddMock(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers);
        void AddMockInvocation(int repositoryId, string repositoryPath, Mock mock, Invocation invocation);
        void UpdateMock(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers);
        /// <summary>
        /// One method both shows and hides the wait pane; text and showProgress are passed either
        /// way.
        /// </summary>
        void ShowWaitPane(bool show, string text, bool showProgress);
    }
}
