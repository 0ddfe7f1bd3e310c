namespace Telerik.JustMock.DebugWindow.Service.Model
{
    using System.ServiceModel;

    /// <summary>
    /// Probe that answers as soon as the service host listens.
    /// </summary>
    [ServiceContract]
    public interface IConnectionSetupService
    {
        [OperationContract]
        void Ping();
    }

    /// <summary>
    /// Keeps the session of a subscriber from timing out.
    /// </summary>
    [ServiceContract]
    public interface ISessionService
    {
        [OperationContract]
        void KeepAlive();
    }

    /// <summary>
    /// Subscribers are kept per session, so every subscription contract needs a session.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface ISubscriptionService : ISessionService, IConnectionSetupService
    {
        [OperationContract]
        void Subscribe();

        [OperationContract]
        void Unsubscribe();
    }

    /// <summary>
    /// Callback of trace subscribers.
    /// </summary>
    public interface ITraceEvents
    {
        [OperationContract(IsOneWay = true)]
        void OnTraceMessage(string messageText);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(ITraceEvents))]
    public interface ITraceEventsSubscriptionService : ISubscriptionService
    {
    }

    [ServiceContract]
    public interface ITraceEventsPublishingService
    {
        [OperationContract]
        void TraceMessage(string messageText);
    }

    /// <summary>
    /// Callback of mock repository subscribers.
    /// </summary>
    public interface IMockRepositoryEvents
    {
        [OperationContract(IsOneWay = true)]
        void OnRepositoryCreated(int repositoryId, string repositoryPath, MethodMock methodInfo);

        [OperationContract(IsOneWay = true)]
        void OnRepositoryRetired(int repositoryId, string repositoryPath);

        [OperationContract(IsOneWay = true)]
        void OnMockCreated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers);

        [OperationContract(IsOneWay = true)]
        void OnMockInvoked(int repositoryId, string repositoryPath, Mock mock, Invocation invocation);

        [OperationContract(IsOneWay = true)]
        void OnMockUpdated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IMockRepositoryEvents))]
    public interface IMockRepositorySubscriptionService : ISubscriptionService
    {
    }

    [ServiceContract]
    public interface IMockRepositoryPublishingService
    {
        [OperationContract]
        void RepositoryCreated(int repositoryId, string repositoryPath, MethodMock methodInfo);

        [OperationContract]
        void RepositoryRetired(int repositoryId, string repositoryPath);

        [OperationContract]
        void MockCreated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers);

        [OperationContract]
        void MockInvoked(int repositoryId, string repositoryPath, Mock mock, Invocation invocation);

        [OperationContract]
        void MockUpdated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers);
    }
}
