using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Telerik.Telemetry
{
	/// <summary>
	/// One tracking message: named fields with text values, sent as a flat JSON object.
	/// </summary>
	public class Payload
	{
		private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public IDictionary<string, string> Fields
		{
			get { return fields; }
		}

		public string this[string name]
		{
			get
			{
				string value;
				return fields.TryGetValue(name, out value) ? value : null;
			}
			set { fields[name] = value; }
		}

		public string ToJson()
		{
			return "{" + string.Join(",", fields.Select(f => Quote(f.Key) + ":" + (f.Value == null ? "null" : Quote(f.Value)))) + "}";
		}

		private static string Quote(string text)
		{
			var builder = new StringBuilder("\"");
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
							builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						else
							builder.Append(c);
						break;
				}
			}
			return builder.Append('"').ToString();
		}
	}

	/// <summary>
	/// Builds the payloads of one source; a subclass names its source type.
	/// </summary>
	public abstract class PayloadFactory
	{
		protected abstract string SourceType { get; }

		public virtual Payload CreatePayload(string productCode, string productName, string eventName, IDictionary<string, string> data)
		{
			var payload = new Payload();
			payload["SourceType"] = SourceType;
			payload["ProductCode"] = productCode;
			payload["ProductName"] = productName;
			payload["Event"] = eventName;
			payload["Timestamp"] = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
			if (data != null)
			{
				foreach (var item in data)
				{
					payload[item.Key] = item.Value;
				}
			}
			return payload;
		}
	}
}
