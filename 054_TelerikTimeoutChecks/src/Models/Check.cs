/*
 * Records when something was last checked, holding the time as an invariant-culture UTC string so
 * that it serializes as an XML attribute.
 */
using System;
using System.Xml.Serialization;

namespace Telerik.TimeoutChecks.Models
{
    public class Check
    {
        public Check() : this(DateTime.MinValue)
        {
        }

        public Check(DateTime checkTime)
        {
            this.SetLastChecked(checkTime);
        }

        [XmlAttribute]
        public string LastChecked { get; set; }

        [Obsolete]
        [XmlAttribute("ShouldCheck")]
        public string ShouldCheck { get; set; }

        public DateTime GetLastChecked()
        {
            DateTime lastChecked;

            if (DateTime.TryParse(this.LastChecked, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out lastChecked))
            {
                return lastChecked;
            }

            // A missing or unparsable value yields DateTime.MinValue, which makes the check look
            // expired to the manager for any realistic interval.
            return DateTime.MinValue;
        }

        public void SetLastChecked(DateTime lastChecked)
        {
            // Converted to UTC first so that stored times can be compared with DateTime.UtcNow.
            this.LastChecked = lastChecked
                .ToUniversalTime()
                .ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
