// Stand-in for the unpublished Vortal.CommonLibrary, written from its callers.
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Vortal.CommonLibrary.Common
{
	[DataContract]
	public class RequestMessageInfo
	{
		[DataMember]
		public string CompanyCode { get; set; }

		[DataMember]
		public string UserCode { get; set; }
	}
}

namespace Vortal.CommonLibrary.SOA
{
	public class VortalBaseException : Exception
	{
		public VortalBaseException(string code, string message) : base(message)
		{
			Code = code;
		}

		public string Code { get; }
	}

	public class VortalErrorHandler : IErrorHandler, IServiceBehavior
	{
		public bool HandleError(Exception error) => error is VortalBaseException;

		public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
		{
			if (error is VortalBaseException vortalError)
				fault = Message.CreateMessage(version, new FaultCode(vortalError.Code), vortalError.Message, null);
		}

		public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
			foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
				dispatcher.ErrorHandlers.Add(this);
		}

		public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
		{
		}

		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
		}
	}

	public class ServiceChannel<T>
	{
		public ServiceChannel(ChannelFactory<T> factory)
		{
			Factory = factory;
			Service = factory.CreateChannel();
		}

		public ChannelFactory<T> Factory { get; }

		public T Service { get; }
	}

	public interface IServiceChannelFactory
	{
		ServiceChannel<T> GetChannel<T>();

		void ReleaseChannel<T>(ServiceChannel<T> channel);
	}

	public class DefaultServiceChannelFactory : IServiceChannelFactory
	{
		public virtual ServiceChannel<T> GetChannel<T>() => new ServiceChannel<T>(new ChannelFactory<T>("*"));

		public virtual void ReleaseChannel<T>(ServiceChannel<T> channel) => channel.Factory.Close();
	}

	public class PooledServiceChannelFactory : DefaultServiceChannelFactory
	{
		private readonly ConcurrentDictionary<Type, ConcurrentBag<object>> _freeChannels = new ConcurrentDictionary<Type, ConcurrentBag<object>>();

		public override ServiceChannel<T> GetChannel<T>() => FreeChannels<T>().TryTake(out var channel) ? (ServiceChannel<T>) channel : base.GetChannel<T>();

		public override void ReleaseChannel<T>(ServiceChannel<T> channel) => FreeChannels<T>().Add(channel);

		private ConcurrentBag<object> FreeChannels<T>() => _freeChannels.GetOrAdd(typeof (T), type => new ConcurrentBag<object>());
	}
}
