using System;
using System.Runtime.Remoting.Channels;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Services;
using omg.org.CosNaming;

namespace JavaDotNetSample
{
	/// <summary>
	/// Every failure inside CorbaManager is wrapped in this type, with the original error kept as
	/// the inner exception when there is one.
	/// </summary>
	public class CorbaManagerException : Exception
	{
		public CorbaManagerException (String message):base(message){}
		public CorbaManagerException (String message, Exception innerException):
			base(message, innerException){}
	}

	/// <summary>
	/// This class provides utility methods to initialize and use
	/// the naming service.
	/// </summary>
	public sealed class CorbaManager
	{
		//this is constructed when the client connects to the naming service
		private static NamingContext namingService;
		
		//store these for lazy initialization
		private static string host;
		private static int port;

		//do not allow this class to be instantiated
		private CorbaManager()
		{
		}
		
		//This must be called before GetObject can be called
		public static void Init(string orbHost, int orbPort)
		{
			// The lock makes the null check and the assignment one step, so two threads can't both
			// pass the check and register two channels.
			lock(typeof(CorbaManager)){
				if(namingService != null)
					throw new CorbaManagerException("Corba Manager already initialized");

				// Host and port are kept even if the connection below fails, so a failed Init
				// leaves namingService null and can be retried.
				host = orbHost;
				port = orbPort;

				try{
					//set up corba
					IiopChannel ch = new IiopChannel(0);
					// Registering a second channel under the same name throws, which is why Init
					// refuses a second call.
					ChannelServices.RegisterChannel(ch);
					CorbaInit init = CorbaInit.GetInit();

					//connect to the naming service
					namingService = init.GetNameService(host, port);
				}catch(Exception e){
					throw new CorbaManagerException("Unable to initialize CorbaManager", e);
				}
			}
		}
	
		//convenience method to put the name in to the necessary
		//array and component object
		private static NameComponent[] ComponentName(String name){
			NameComponent[] cn = new NameComponent[1];
			// A single component with an empty kind, so the name is looked up in the root context
			// only, with no nested paths.
			cn[0] = new NameComponent(name, "");
			return cn;
		}

		//checks if we have the naming service, throws and exception if we don't
		private static void CheckInited(){
			if(namingService == null)
				throw new CorbaManagerException("Corba Manager not initialized");
		}

		//on the client we'll retrieve an object from the naming service
		//which saves us having to pass around an IOR
		public static MarshalByRefObject GetObject(String name){
			CheckInited();
			try{
				// Returns null rather than throwing when the resolved object is not a
				// MarshalByRefObject.
				return namingService.resolve(ComponentName(name)) as MarshalByRefObject;
			}catch(Exception e){
				throw new CorbaManagerException("Unable to connect to object: " + name, e);
			}
		}


		//We don't need this method on the client, so it is here as
		//example code
		public static void RegisterObject(String name, MarshalByRefObject obj){
			CheckInited();
			try{
				// Rebind replaces any object already bound under this name instead of failing.
				namingService.rebind(ComponentName(name), obj);
			}catch(Exception e){
				throw new CorbaManagerException("Unable to register object: " + name, e);
			}
		}
	}
}
