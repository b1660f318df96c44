using System;
using System.Runtime.Remoting;
using Ch.Elca.Iiop;
using JavaDotNetSampleInterface;

namespace JavaDotNetSample
{
	//The main cleint application class
	public class ClientApp
	{
		[STAThread]
		public static void Main(string[] args)
		{
			//initialize the port to the same value that the server is using.
			int port = 1050;

			//if they passed a port number on the command line use that instead
			if(args.Length > 0){
				try{
					// A port that is not a valid number is silently ignored and 1050 is kept.
					port = Int32.Parse(args[0]);
				}catch(Exception){
				}
			}

			try{
				//inits corba
				CorbaManager.Init("localhost", port);
				
				//gets the Employees instance from the naming service
				Employees employees = (Employees)CorbaManager.GetObject("Employees");
				Console.WriteLine("Connected to server...");

				//calls to employees
				Console.WriteLine("Results of GetAll");
				// If the server returns a null array, the foreach throws and the generic handler
				// prints it.
				Employee[] emps = employees.GetAll();
				foreach(Employee emp in emps){
					PrintEmployee(emp);
				}
				Console.WriteLine();

				Console.WriteLine("Result of GetByID(1)");
				Employee emp1 = employees.GetByID(1);
				PrintEmployee(emp1);
				Console.WriteLine();

				// An ID the server doesn't know may come back as a CustomException, which is
				// caught below and only its message is printed.
				Console.WriteLine("Result of GetByID(1000)");
				Employee emp2 = employees.GetByID(1000);
				PrintEmployee(emp2);
			}catch(CustomException ce){
				//deals with one class of exception that the server can throw
				Console.WriteLine(ce.Message);
			}catch(Exception e){
				//catches exceptions like when the server is not running
				Console.WriteLine(e);
			}
			// Reached on success and on every handled error, so the console window stays open.
			Console.WriteLine("Press Enter to finish...");
			Console.ReadLine();
		}

		private static void PrintEmployee(Employee emp){
			Console.WriteLine("ID: {0}, FirstName: {1}, LastName: {2}, Salary: {3}",
				emp.ID, emp.FirstName, emp.LastName, emp.Salary);
		}

	}
}
