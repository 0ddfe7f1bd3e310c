using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio.OLE.Interop;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Tests
{
	/// <summary>
	/// An object of interface T (the IDE automation interfaces) that answers property reads from
	/// a table, and calls of a method the table holds a function for with that function of the
	/// call's arguments; any other call throws.
	/// </summary>
	public class InterfaceFake<T> : RealProxy, IRemotingTypeInfo
	{
		private readonly Dictionary<string, object> properties;

		private InterfaceFake(Dictionary<string, object> properties) : base(typeof(T))
		{
			this.properties = properties;
		}

		public static T Create(Dictionary<string, object> properties)
		{
			return (T)new InterfaceFake<T>(properties).GetTransparentProxy();
		}

		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			object value;
			if (call.MethodName.StartsWith("get_") && properties.TryGetValue(call.MethodName.Substring(4), out value))
			{
				return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
			}
			if (properties.TryGetValue(call.MethodName, out value))
			{
				return new ReturnMessage(((Func<object[], object>)value)(call.Args), null, 0, call.LogicalCallContext, call);
			}
			return new ReturnMessage(new NotSupportedException(call.MethodName), call);
		}

		// The code casts the IDE's objects to the newer interfaces (Solution to Solution2): a fake
		// passes as any interface, its calls are answered by name.
		public string TypeName { get; set; }

		public bool CanCastTo(Type fromType, object o)
		{
			return fromType.IsInterface;
		}
	}

	public class StateAddIn : IStateAddIn
	{
		public bool Enabled { get; set; }

		public JustMockSolutionConfiguration SolutionConfiguration { get; } = new JustMockSolutionConfiguration();
	}

	/// <summary>
	/// An OLE stream over a byte list, as the IDE hands to the solution-options methods.
	/// </summary>
	public class MemoryOleStream : IStream
	{
		public readonly List<byte> Bytes = new List<byte>();
		private int position;

		public void Read(byte[] pv, uint cb, out uint pcbRead)
		{
			int count = Math.Min((int)cb, Bytes.Count - position);
			Bytes.CopyTo(position, pv, 0, count);
			position += count;
			pcbRead = (uint)count;
		}

		public void Write(byte[] pv, uint cb, out uint pcbWritten)
		{
			Bytes.AddRange(new ArraySegment<byte>(pv, 0, (int)cb));
			position = Bytes.Count;
			pcbWritten = cb;
		}

		public void Seek(LARGE_INTEGER dlibMove, uint dwOrigin, ULARGE_INTEGER[] plibNewPosition)
		{
			position = (int)(dwOrigin == 0 ? dlibMove.QuadPart : dwOrigin == 2 ? Bytes.Count + dlibMove.QuadPart : position + dlibMove.QuadPart);
			plibNewPosition[0].QuadPart = (ulong)position;
		}

		public void SetSize(ULARGE_INTEGER libNewSize) { throw new NotSupportedException(); }
		public void CopyTo(IStream pstm, ULARGE_INTEGER cb, ULARGE_INTEGER[] pcbRead, ULARGE_INTEGER[] pcbWritten) { throw new NotSupportedException(); }
		public void Commit(uint grfCommitFlags) { }
		public void Revert() { }
		public void LockRegion(ULARGE_INTEGER libOffset, ULARGE_INTEGER cb, uint dwLockType) { }
		public void UnlockRegion(ULARGE_INTEGER libOffset, ULARGE_INTEGER cb, uint dwLockType) { }
		public void Stat(STATSTG[] pstatstg, uint grfStatFlag) { throw new NotSupportedException(); }
		public void Clone(out IStream ppstm) { throw new NotSupportedException(); }
	}
}
