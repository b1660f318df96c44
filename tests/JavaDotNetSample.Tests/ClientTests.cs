using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EmployeesServer;
using JavaDotNetSample;
using JavaDotNetSampleInterface;
using Xunit;

namespace JavaDotNetSample.Tests
{
	public class ClientTests
	{
		private static int FreePort(){
			// Port 0 makes the system choose a free loopback port, which is read back and then
			// released for the server to bind.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static Process Mono(string exe, string args){
			return Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + args){
				UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
		}

		//starts the stand-in server with two employees and waits for its ready line
		private static Process StartServer(int port){
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, new[] { "1,Ann,Lee,1500", "7,Bob,Ray,900" });
			Process server = Mono("EmployeesServer.exe", "\"" + file + "\" " + port);
			// Blocks until the server prints its ready line, so the file has been read and
			// NameService published before the temp file is deleted or a client connects.
			Assert.NotNull(server.StandardOutput.ReadLine());
			File.Delete(file);
			return server;
		}

		private static string[] RunClient(int port){
			Process client = Mono("JavaDotNetSample.exe", port.ToString());
			// The client waits for Enter after printing "Press Enter to finish...", so this empty
			// line lets it exit and ReadToEnd return.
			client.StandardInput.WriteLine();
			string output = client.StandardOutput.ReadToEnd();
			client.WaitForExit();
			// TrimEnd drops the final newline, so "a\nb\n" gives ["a","b"] with no empty last
			// element.
			return output.TrimEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
		}

		[Fact]
		public void ClientPrintsTheServersEmployees(){
			int port = FreePort();
			Process server = StartServer(port);
			try{
				Assert.Equal(new[] {
					"Connected to server...",
					"Results of GetAll",
					"ID: 1, FirstName: Ann, LastName: Lee, Salary: 1500",
					"ID: 7, FirstName: Bob, LastName: Ray, Salary: 900",
					"",
					"Result of GetByID(1)",
					"ID: 1, FirstName: Ann, LastName: Lee, Salary: 1500",
					"",
					"Result of GetByID(1000)",
					"No employee with ID 1000",
					"Press Enter to finish..." }, RunClient(port));
			}finally{
				server.Kill();
			}
		}

		[Fact]
		public void ClientWithoutServerPrintsTheFailure(){
			// No server is started on this free port, so the client's lookup of Employees fails.
			string[] lines = RunClient(FreePort());
			Assert.StartsWith("JavaDotNetSample.CorbaManagerException: Unable to connect to object: Employees", lines[0]);
			Assert.Equal("Press Enter to finish...", lines[lines.Length - 1]);
		}

		//CorbaManager is static, so its rules are checked in one test
		[Fact]
		public void CorbaManagerRegistersAndResolvesObjects(){
			// Must come before Init, because CorbaManager's state is static and stays initialized
			// afterwards.
			Assert.Equal("Corba Manager not initialized",
				Assert.Throws<CorbaManagerException>(() => CorbaManager.GetObject("Employees")).Message);
			int port = FreePort();
			Process server = StartServer(port);
			try{
				CorbaManager.Init("localhost", port);
				Assert.Equal("Corba Manager already initialized",
					Assert.Throws<CorbaManagerException>(() => CorbaManager.Init("localhost", port)).Message);

				CorbaManager.RegisterObject("Staff", new EmployeesImpl(new[] { new Employee(5, "Cy", "Dee", 10) }));
				Employees staff = (Employees)CorbaManager.GetObject("Staff");
				Assert.Equal(5, staff.GetAll()[0].ID);
				Assert.Equal("Cy", staff.GetByID(5).FirstName);

				// "Nobody" was never bound, so resolving it fails and the cause is kept as
				// InnerException.
				CorbaManagerException e = Assert.Throws<CorbaManagerException>(() => CorbaManager.GetObject("Nobody"));
				Assert.Equal("Unable to connect to object: Nobody", e.Message);
				Assert.NotNull(e.InnerException);
			}finally{
				server.Kill();
			}
		}
	}
}
