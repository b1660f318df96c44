using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using JavaDotNetSample;
using Xunit;

namespace JavaDotNetSample.Tests
{
	public class ClientTests
	{
		private static int FreePort(){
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
			Assert.NotNull(server.StandardOutput.ReadLine());
			return server;
		}

		private static string[] RunClient(int port){
			Process client = Mono("JavaDotNetSample.exe", port.ToString());
			client.StandardInput.WriteLine();
			string output = client.StandardOutput.ReadToEnd();
			client.WaitForExit();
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
			string[] lines = RunClient(FreePort());
			Assert.StartsWith("JavaDotNetSample.CorbaManagerException: Unable to connect to object: Employees", lines[0]);
			Assert.Equal("Press Enter to finish...", lines[lines.Length - 1]);
		}
	}
}
