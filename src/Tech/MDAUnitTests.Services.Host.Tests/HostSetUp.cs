/*
 * Opens the service host once before the tests in this namespace run and closes it after they all
 * finish.
 */
using System.ServiceModel;
using NUnit.Framework;

namespace MDAUnitTests.Services.Host.Tests
{
	[SetUpFixture]
	public class HostSetUp
	{
		private ServiceHost _host;

		[OneTimeSetUp]
		public void OpenHost()
		{
			_host = Program.CreateHost();
			_host.Open();
		}

		[OneTimeTearDown]
		public void CloseHost()
		{
			_host.Close();
		}
	}
}
