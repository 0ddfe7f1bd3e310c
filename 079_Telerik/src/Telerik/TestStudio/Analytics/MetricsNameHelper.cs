using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.TestStudio.Analytics
{
	/// <summary>
	/// Knows the full metric names of each edition and when a project's metrics are due again.
	/// </summary>
	internal static class MetricsNameHelper
	{
		/// <summary>
		/// Project metrics are sent at most once a day.
		/// </summary>
		private static readonly TimeSpan SubmitInterval = TimeSpan.FromDays(1);

		private static readonly Dictionary<string, Product> metricProducts = new Dictionary<string, Product>();

		/// <summary>
		/// Collects the metric names declared by the edition helpers.
		/// </summary>
		internal static void Initialize()
		{
			lock (metricProducts)
			{
				AddMetricNames(typeof(MobileMetricsNameHelper), Product.MobileStudio);
				AddMetricNames(typeof(ApiMetricsNameHelper), Product.ApiTesting);
			}
		}

		/// <summary>
		/// True when the UTC stamp is at least a day old.
		/// </summary>
		internal static bool IsTimeStampOld(DateTime timeStamp)
		{
			return DateTime.UtcNow - timeStamp >= SubmitInterval;
		}

		/// <summary>
		/// Wraps the exception in one named after the metric and its edition; null for a metric
		/// name no edition declares, or no exception.
		/// </summary>
		internal static Exception GetMetricException(string metricName, Exception ex)
		{
			Product product;
			lock (metricProducts)
			{
				if (ex == null || metricName == null || !metricProducts.TryGetValue(metricName, out product))
					return null;
			}

			return new Exception(string.Format("{0}.{1}", product, metricName), ex);
		}

		private static void AddMetricNames(Type helper, Product product)
		{
			foreach (var field in helper.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (field.IsLiteral && field.FieldType == typeof(string))
					metricProducts[(string)field.GetRawConstantValue()] = product;
			}
		}
	}
}
