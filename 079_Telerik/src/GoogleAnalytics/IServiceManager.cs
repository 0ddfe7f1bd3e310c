using System.Collections.Generic;

namespace GoogleAnalytics
{
	/// <summary>
	/// Interface containing methods handling the sending 
	/// of the tracking information to the Google Analytics. 
	/// </summary>
	public interface IServiceManager
	{
		/// <summary>
		/// Queues tracking information to the Google Analytics.
		/// </summary>
		/// <param name="params">Dictionary parameters of an Analytics call.</param>
		void EnqueueHit(IDictionary<string, string> @params);
	}
}
