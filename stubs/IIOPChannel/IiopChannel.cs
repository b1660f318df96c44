// Stand-in for IIOP.NET's channel, which no registry serves: a TCP channel of .NET Remoting that
// listens on its port (0: any free port) and hands out object references that point at localhost.
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace Ch.Elca.Iiop
{
	public class IiopChannel : TcpChannel
	{
		// As over IIOP, a server takes object references and user exceptions from its callers,
		// so the type filter lets every serializable type through.
		public IiopChannel(int port) : base(
			new Hashtable { { "port", port }, { "machineName", "localhost" } },
			new BinaryClientFormatterSinkProvider(),
			new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full })
		{
		}
	}
}

// Employees.cs imports this namespace; the user exception base stands in it here.
namespace Ch.Elca.Iiop.Interception
{
	/// <summary>
	/// A CORBA user exception crosses the wire with its own fields only, as IIOP marshals it:
	/// none of System.Exception's state is serialized.
	/// </summary>
	[Serializable]
	public abstract class AbstractUserException : Exception
	{
		protected AbstractUserException(){}

		protected AbstractUserException(SerializationInfo info, StreamingContext context){}

		public override void GetObjectData(SerializationInfo info, StreamingContext context){}
	}
}
