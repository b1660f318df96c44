// Stand-in for the Java Employees server and its naming service, which can't be had here: serves
// the employees of a file over the IIOPChannel stand-in.
// Usage: EmployeesServer.exe <employees file> [port], one employee a line as ID,FirstName,LastName,Salary.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using Ch.Elca.Iiop;
using JavaDotNetSampleInterface;
using omg.org.CosNaming;

namespace EmployeesServer
{
	//the naming context published as "NameService"
	public class NameService : MarshalByRefObject, NamingContext
	{
		private readonly Dictionary<string, MarshalByRefObject> bindings = new Dictionary<string, MarshalByRefObject>();

		private static string Key(NameComponent[] name){
			return string.Join("/", name.Select(c => c.id + "." + c.kind));
		}

		//a name that is not bound throws KeyNotFoundException
		public object resolve(NameComponent[] name){
			lock(bindings) return bindings[Key(name)];
		}

		public void rebind(NameComponent[] name, MarshalByRefObject obj){
			lock(bindings) bindings[Key(name)] = obj;
		}

		//lives as long as the server
		public override object InitializeLifetimeService(){
			return null;
		}
	}

	public class EmployeesImpl : MarshalByRefObject, Employees
	{
		private readonly Employee[] employees;

		public EmployeesImpl(Employee[] employees){
			this.employees = employees;
		}

		public Employee[] GetAll(){
			return employees;
		}

		public Employee GetByID(int id){
			foreach(Employee emp in employees){
				if(emp.ID == id)
					return emp;
			}
			CustomException ce = new CustomException();
			ce.Message = "No employee with ID " + id;
			throw ce;
		}

		public override object InitializeLifetimeService(){
			return null;
		}
	}

	public class ServerApp
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 1 ? Int32.Parse(args[1]) : 1050;
			Employee[] employees = File.ReadAllLines(args[0]).Select(line => line.Split(','))
				.Select(f => new Employee(Int32.Parse(f[0], CultureInfo.InvariantCulture), f[1], f[2],
					Double.Parse(f[3], CultureInfo.InvariantCulture)))
				.ToArray();

			ChannelServices.RegisterChannel(new IiopChannel(port), false);
			NameService names = new NameService();
			RemotingServices.Marshal(names, "NameService");
			names.rebind(new[] { new NameComponent("Employees", "") }, new EmployeesImpl(employees));
			Console.WriteLine("Employees server ready on port {0}", port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
