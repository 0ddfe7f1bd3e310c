/*
 * Keeps automation peers in a dictionary keyed by T, with a lookup that tolerates absent keys, an
 * indexer that adds or replaces entries, and a bulk clear.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;

namespace Telerik.Windows.Automation.Peers
{
	internal class AutomationPeerStorage<T, D> where D : AutomationPeer
	{
		private Dictionary<T, D> peers;

		public AutomationPeerStorage()
		{
			this.peers = new Dictionary<T, D>();
		}

		public int Count
		{
			get
			{
				return this.peers.Count;
			}
		}

		public D this[T item]
		{
			get
			{
				return peers[item];
			}
			set
			{
				this.peers[item] = value;
			}
		}

		/// <summary>
		/// Yields null for a null or unknown item.
		/// </summary>
		public D FindPeer(T item)
		{
			D peer = default(D);

			if (item != null && this.peers.ContainsKey(item))
			{
				peer = this.peers[item];
			}

			return peer;
		}

		public void Clear()
		{
			this.peers.Clear();
		}
	}
}
