/*
 * Builds a WCF host for TestService on a fixed local HTTP address with a basic binding. Main runs
 * the host from the console until Enter is pressed, and the test setup fixture reuses CreateHost.
 */
using System;
using System.ServiceModel;
using MDAUnitTests.Services.Contracts.Test;
using MDAUnitTests.Services.Host.Test;
using Vortal.CommonLibrary.SOA;

namespace MDAUnitTests.Services.Host
{
	public static class Program
	{
		public const string Address = "http://localhost:8731/TestService";

		public static ServiceHost CreateHost()
		{
			var host = new ServiceHost(typeof (TestService));
			host.AddServiceEndpoint(typeof (ITestService), new BasicHttpBinding(), Address);
			// The behavior is added before Open, so its dispatch hook runs when the host opens and
			// attaches the error handler.
			host.Description.Behaviors.Add(new VortalErrorHandler());
			return host;
		}

		public static void Main()
		{
			using (var host = CreateHost())
			{
				host.Open();
				Console.WriteLine("TestService listens on {0}; press Enter to stop.", Address);
				Console.ReadLine();
			}
		}
	}
}
