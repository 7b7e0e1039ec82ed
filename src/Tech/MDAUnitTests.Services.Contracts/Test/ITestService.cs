/*
 * Defines a WCF service contract for tests with three operations, plus the request and response
 * types those operations exchange. Every request derives from RequestMessage, so each carries a
 * RequestMessageInfo that holds the caller's company and user codes. TestServiceClient implements
 * the same contract and forwards each call unchanged through the ClientBase channel to the remote
 * service.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Vortal.CommonLibrary.Common;

namespace MDAUnitTests.Services.Contracts.Test
{
	[ServiceContract]
	public interface ITestService
	{
		[OperationContract]
		void Ping(PingRequestMessage request);

		[OperationContract]
		SampleBusinessTransactionResponseMessage SampleBusinessTransaction(SampleBusinessTransactionRequestMessage request);

		[OperationContract]
		void ErrorBusinessTransaction(ErrorBusinessTransactionRequestMessage request);
	}

	[DataContract]
	public class RequestMessage
	{
		/// <summary>
		/// DataContractSerializer does not run this constructor when it deserializes a request;
		/// Info is then filled from its data member instead.
		/// </summary>
		public RequestMessage(RequestMessageInfo info)
		{
			Info = info;
		}

		[DataMember]
		public RequestMessageInfo Info { get; set; }
	}

	[DataContract]
	public class PingRequestMessage : RequestMessage
	{
		public PingRequestMessage(RequestMessageInfo info) : base(info)
		{
		}
	}

	[DataContract]
	public class SampleBusinessTransactionRequestMessage : RequestMessage
	{
		public SampleBusinessTransactionRequestMessage(RequestMessageInfo info) : base(info)
		{
		}
	}

	[DataContract]
	public class ErrorBusinessTransactionRequestMessage : RequestMessage
	{
		public ErrorBusinessTransactionRequestMessage(RequestMessageInfo info) : base(info)
		{
		}

		/// <summary>
		/// The service copies Code and Message into the exception it throws, and they come back to
		/// the caller as a fault.
		/// </summary>
		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Message { get; set; }
	}

	public class SampleBusinessTransactionResponseMessage
	{
		public string UserName { get; set; }
	}

	/// <summary>
	/// With no constructor declared, the implicit one calls ClientBase's parameterless constructor,
	/// which reads the endpoint for ITestService from the application configuration.
	/// </summary>
	public class TestServiceClient : ClientBase<ITestService>, ITestService
	{
		public void Ping(PingRequestMessage request) => Channel.Ping(request);

		public SampleBusinessTransactionResponseMessage SampleBusinessTransaction(SampleBusinessTransactionRequestMessage request) => Channel.SampleBusinessTransaction(request);

		public void ErrorBusinessTransaction(ErrorBusinessTransactionRequestMessage request) => Channel.ErrorBusinessTransaction(request);
	}
}
