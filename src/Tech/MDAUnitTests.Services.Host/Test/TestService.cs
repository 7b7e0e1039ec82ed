/*
 * Serves the test contract. Ping does nothing, and the sample transaction echoes the caller's user
 * code back as UserName.
 */
using MDAUnitTests.Services.Contracts.Test;
using Vortal.CommonLibrary.SOA;

namespace MDAUnitTests.Services.Host.Test
{
	public class TestService : ITestService
	{
		public void Ping(PingRequestMessage request)
		{
		}

		public SampleBusinessTransactionResponseMessage SampleBusinessTransaction(SampleBusinessTransactionRequestMessage request)
		{
			return new SampleBusinessTransactionResponseMessage {UserName = request.Info.UserCode};
		}

		public void ErrorBusinessTransaction(ErrorBusinessTransactionRequestMessage request)
		{
			// The host's VortalErrorHandler turns this exception into a fault whose code is
			// request.Code.
			throw new VortalBaseException(request.Code, request.Message);
		}
	}
}
