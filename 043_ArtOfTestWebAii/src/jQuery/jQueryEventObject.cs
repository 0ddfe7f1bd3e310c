/*
 * Builds a JavaScript object literal for a jQuery event. Each value property keeps its value in a
 * nullable field. Reading an unset property gives false or 0, while HasValue decides whether
 * ToString writes it, so setting a property to false or 0 still emits its key.
 */
using System.Text;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.jQuery
{
    /// <summary>
    /// Optionale Eigenschaften eines jQuery-Events. Nur gesetzte Werte
    /// werden von ToString() ausgegeben.
    /// </summary>
    public class jQueryEventObject
    {
        /// <summary>
        /// The setters always store a value, so a property once set cannot be returned to unset.
        /// </summary>
        private bool? _altKey;
        private bool? _bubbles;
        private bool? _cancelable;
        private int? _charCode;
        private int? _clientX;
        private int? _clientY;
        private bool? _ctrlKey;
        /// <summary>
        /// Not tracked by HasValue: ToString leaves out both null and the empty string.
        /// </summary>
        private string _data;
        private int? _offsetX;
        private int? _offsetY;
        private bool? _shiftKey;

        public jQueryEventObject()
        {
        }

        public bool AltKey
        {
            get { return _altKey.HasValue ? _altKey.Value : false; }
            set { _altKey = value; }
        }

        public bool Bubbles
        {
            get { return _bubbles.HasValue ? _bubbles.Value : false; }
            set { _bubbles = value; }
        }

        public bool Cancelable
        {
            get { return _cancelable.HasValue ? _cancelable.Value : false; }
            set { _cancelable = value; }
        }

        public int CharCode
        {
            get { return _charCode.HasValue ? _charCode.Value : 0; }
            set { _charCode = value; }
        }

        public int ClientX
        {
            get { return _clientX.HasValue ? _clientX.Value : 0; }
            set { _clientX = value; }
        }

        public int ClientY
        {
            get { return _clientY.HasValue ? _clientY.Value : 0; }
            set { _clientY = value; }
        }

        public bool CtrlKey
        {
            get { return _ctrlKey.HasValue ? _ctrlKey.Value : false; }
            set { _ctrlKey = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public int OffsetX
        {
            get { return _offsetX.HasValue ? _offsetX.Value : 0; }
            set { _offsetX = value; }
        }

        public int OffsetY
        {
            get { return _offsetY.HasValue ? _offsetY.Value : 0; }
            set { _offsetY = value; }
        }

        public bool ShiftKey
        {
            get { return _shiftKey.HasValue ? _shiftKey.Value : false; }
            set { _shiftKey = value; }
        }

        /// <summary>
        /// Example: AltKey = true and ClientX = 5 give {altKey:true,clientX:5}, and nothing set
        /// gives {}. Keys follow the order of the checks below, not the order in which they were
        /// set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            if (_altKey.HasValue)
            {
                builder.Append(CreateKeyPair("altKey", AltKey.ToString()));
            }
            if (_bubbles.HasValue)
            {
                builder.Append(CreateKeyPair("bubbles", Bubbles.ToString()));
            }
            if (_cancelable.HasValue)
            {
                builder.Append(CreateKeyPair("cancelable", Cancelable.ToString()));
            }
            if (_charCode.HasValue)
            {
                builder.Append(CreateKeyPair("charCode", CharCode.ToString()));
            }
            if (_clientX.HasValue)
            {
                builder.Append(CreateKeyPair("clientX", ClientX.ToString()));
            }
            if (_clientY.HasValue)
            {
                builder.Append(CreateKeyPair("clientY", ClientY.ToString()));
            }
            if (_ctrlKey.HasValue)
            {
                builder.Append(CreateKeyPair("ctrlKey", CtrlKey.ToString()));
            }
            if (!string.IsNullOrEmpty(Data))
            {
                // Written directly instead of through CreateKeyPair, so it is not lowercased and
                // an override does not change it. JsonConvert quotes and escapes the text, so a"b
                // becomes "a\"b".
                builder.Append("data:").Append(JsonConvert.SerializeObject(Data)).Append(",");
            }
            if (_offsetX.HasValue)
            {
                builder.Append(CreateKeyPair("offsetX", OffsetX.ToString()));
            }
            if (_offsetY.HasValue)
            {
                builder.Append(CreateKeyPair("offsetY", OffsetY.ToString()));
            }
            if (_shiftKey.HasValue)
            {
                builder.Append(CreateKeyPair("shiftKey", ShiftKey.ToString()));
            }
            // Every entry ends with a comma, so trimming removes only the last separator. A Data
            // value's JSON ends in a quote, so commas inside it are never trimmed.
            return builder.ToString().TrimEnd(',') + "}";
        }

        /// <summary>
        /// Values are lowercased so bool.ToString() "True" becomes "true"; the Data text is written
        /// separately as a quoted string. Keys are written unquoted and values are not escaped.
        /// </summary>
        protected virtual string CreateKeyPair(string key, string value)
        {
            return string.Format("{0}:{1},", key, value.ToLower());
        }
    }
}
