// Stand-in for IIOP.NET's naming service client (Ch.Elca.Iiop.Services, omg.org.CosNaming), which no
// registry serves: the naming context that a server publishes as "NameService", reached over .NET
// Remoting.
using System;
using omg.org.CosNaming;

namespace omg.org.CosNaming
{
	[Serializable]
	public class NameComponent
	{
		public string id;
		public string kind;

		public NameComponent(string id, string kind){
			this.id = id;
			this.kind = kind;
		}
	}

	public interface NamingContext
	{
		object resolve(NameComponent[] name);
		void rebind(NameComponent[] name, MarshalByRefObject obj);
	}
}

namespace Ch.Elca.Iiop.Services
{
	public class CorbaInit
	{
		public static CorbaInit GetInit(){
			return new CorbaInit();
		}

		// A proxy to the naming context published on host:port; it connects on its first call.
		public NamingContext GetNameService(string host, int port){
			return (NamingContext)Activator.GetObject(typeof(NamingContext),
				"tcp://" + host + ":" + port + "/NameService");
		}
	}
}
