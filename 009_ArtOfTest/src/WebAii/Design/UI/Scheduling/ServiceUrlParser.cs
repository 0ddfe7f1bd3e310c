using System;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
	public class ServiceUrlParser
	{
		private string _url;
		public ServiceUrlParser(string url)
		{ 
			_url = url;
		}

		public string Url
		{
			get
			{
				return _url;
			}
			set 
			{ 
				_url = value; 
			}
		}

		public string HostName
		{
			get 
			{ 
				string noHttp = _url.Replace("http://", string.Empty);
				int endIndex = noHttp.IndexOf(':');
				if (endIndex == -1)
				{
					return null;
				}
				else 
				{
					return noHttp.Substring(0, endIndex);
				}
			}
		}

		public string Port
		{
			get 
			{
				string start = NoHttpUrl;
				int startIndex = start.IndexOf(':');
				// Length of the text between ':' and the first '/'; "srv:8009/x" gives start 3 and
				// length 8-3-1=4, so "8009". With no slash the length is negative and null is
				// returned.
				int endIndex = start.IndexOf('/') - startIndex - 1;
				if (startIndex == -1 || endIndex < 0)
				{
					return null;
				}
				else
				{
					return start.Substring(startIndex + 1, endIndex);
				}
			}
		}

		public string HostAndPort
		{
			get
			{
				string start = NoHttpUrl;
				// Requires a '/' after the authority; without one the result is null.
				int endIndex = start.IndexOf('/');
				if (endIndex == -1)
				{
					return null;
				}
				else
				{
					return start.Substring(0, endIndex);
				}
			}
		}

		private string NoHttpUrl
		{
			get
			{
				return _url.Replace("http://", string.Empty);
			}
		}


		/// <summary>
		/// Replaces the existing host name in URL with new one. And if there's no host name define, it will assume it's localhost and will add new one.
		/// </summary>
		public void UpdateHostName(string newName)
		{
			string currentHostName = HostName;
			if (!string.IsNullOrEmpty(currentHostName))
			{
				string currentHostAndPort = HostAndPort;
				if (string.IsNullOrEmpty(currentHostAndPort))
				{
					throw new ArgumentException(string.Format("'{0}' is an invalid URL!", _url));
				}
				string newHostAndPort = currentHostAndPort.Replace(currentHostName, newName);
				_url = _url.Replace(currentHostAndPort, newHostAndPort);
			}
			else
			{
				int startIndex = "http://".Length;
				if (_url.Length > startIndex)
				{
					int hostEnd = _url.IndexOfAny(new[] { ':', '/' }, startIndex);
					if (hostEnd == -1)
					{
						hostEnd = _url.Length;
					}
					_url = _url.Remove(startIndex, hostEnd - startIndex).Insert(startIndex, newName);
				}
				else
				{
					throw new ArgumentException(string.Format("'{0}' is an invalid URL!", _url));
				}
			}
		}

		public void UpdateHostPort(string newPort)
		{
			int newPortNum;
			// The new port must parse as an int, although the original string is what gets
			// inserted.
			if (!int.TryParse(newPort, out newPortNum))
			{
				throw new ArgumentException(string.Format("'{0}' is invalid port number!", newPort));
			}
			string currentPort = Port;
			if (!string.IsNullOrEmpty(currentPort))
			{
				_url = _url.Replace(currentPort, newPort);
			}
			else
			{
				string hostName = HostName;
				if (!string.IsNullOrEmpty(hostName))
				{
					int startIndex = ("http://" + hostName + ":").Length;
					if (_url.Length > startIndex)
					{
						int portEnd = _url.IndexOf('/', startIndex);
						if (portEnd == -1)
						{
							portEnd = _url.Length;
						}
						_url = _url.Remove(startIndex, portEnd - startIndex).Insert(startIndex, newPort);
					}
					else
					{
						throw new ArgumentException(string.Format("'{0}' is an invalid URL!", _url));
					}
				}
				else
				{
					throw new ArgumentException(string.Format("'{0}' is an invalid URL!", _url));
				}
			}
		}
	}
}
