using System;

namespace Telerik.Telemetry
{
	/// <summary>
	/// One usage session of the IDE extension; its id ties the tracking payloads of a session
	/// together.
	/// </summary>
	public interface ISession
	{
		string Id { get; }

		bool IsActive { get; }

		void Start();

		void Stop();
	}

	public class Session : ISession
	{
		private static readonly Session instance = new Session();
		private readonly object sync = new object();

		public static Session Instance
		{
			get { return instance; }
		}

		public string Id { get; private set; }

		public DateTime? StartTime { get; private set; }

		public TimeSpan Duration { get; private set; }

		public bool IsActive
		{
			get { lock (sync) { return StartTime.HasValue; } }
		}

		/// <summary>
		/// Starting a session that runs already keeps it; a stopped session starts anew with a new
		/// id.
		/// </summary>
		public void Start()
		{
			lock (sync)
			{
				if (!StartTime.HasValue)
				{
					Id = Guid.NewGuid().ToString("N");
					StartTime = DateTime.UtcNow;
					Duration = TimeSpan.Zero;
				}
			}
		}

		public void Stop()
		{
			lock (sync)
			{
				if (StartTime.HasValue)
				{
					Duration = DateTime.UtcNow - StartTime.Value;
					StartTime = null;
				}
			}
		}
	}
}
