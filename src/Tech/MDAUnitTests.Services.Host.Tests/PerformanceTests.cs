/*
 * Times alternative ways of doing the same small job by handing groups of parameterless methods to
 * OptimizationHelper.CompareMethods. It compares direct calls against delegates and lambdas,
 * dictionary lookups keyed by int against lookups keyed by Type, and default against pooled
 * service channel factories. Each compared method returns null only so that it fits the
 * Func<object> shape. Fields carry state between a test and the methods it compares, so each test
 * fills them before its comparison starts.
 */
using System;
using System.Collections.Generic;
using CodeMadeSimple.Common.Tests;
using MDAUnitTests.Services.Contracts.Test;
using NUnit.Framework;
using Vortal.CommonLibrary.Common;
using Vortal.CommonLibrary.SOA;

namespace MDAUnitTests.Services.Host.Tests
{
	[TestFixture]
	public class PerformanceTests
	{
		/// <summary>
		/// Set by MethodInvocation before its comparison runs; CacheDelegate and _parentAct invoke
		/// it, so calling either earlier fails on a null delegate.
		/// </summary>
		private Func<object> _act;
		private Action _parentAct;
		private Dictionary<int, int> _dicWithInt;
		private Dictionary<Type, int> _dicWithType;
		private Dictionary<Type, int> _dicWithCachedType;
		private Type _dicType;
		private IServiceChannelFactory _defFac;
		private IServiceChannelFactory _pooledFac;
		private PingRequestMessage _pingReqMsg;

		[OneTimeSetUp]
		public void SetUpChannels()
		{
			_defFac = new DefaultServiceChannelFactory();
			_pooledFac = new PooledServiceChannelFactory();
			_pingReqMsg = new PingRequestMessage(new RequestMessageInfo());
		}

		public object DirectInvoke()
		{
			MethodToInvoke();
			return null;
		}

		public object AnonymousMethod()
		{
			Action act = () => { MethodToInvoke(); };
			act();
			return null;
		}

		public object Delegate()
		{
			Func<object> act = MethodToInvoke;
			act();
			return null;
		}

		public object CacheDelegate()
		{
			_act();
			return null;
		}

		/// <summary>
		/// Creates both delegates on every call, unlike CachedCascadeDelegate, which reuses the
		/// ones built once in MethodInvocation.
		/// </summary>
		public object CascadeDelegate()
		{
			Func<object> act = MethodToInvoke;
			Action act2 = () => { act(); };
			act2();

			return null;
		}

		public object CachedCascadeDelegate()
		{
			_parentAct();
			return null;
		}

		public object MethodToInvoke()
		{
			return null;
		}


		[Test]
		public void MethodInvocation()
		{
			int iterations = 100000;

			_act = MethodToInvoke;
			// The lambda reads the _act field at call time, so it calls whatever delegate _act
			// holds then.
			_parentAct = () => { _act(); };

			OptimizationHelper.CompareMethods(1, 10, iterations, Console.Out,
				DirectInvoke,
				Delegate,
				CacheDelegate,

				AnonymousMethod,
				CachedCascadeDelegate,
				CascadeDelegate
				);
		}

		public object DicWithInt()
		{
			// The indexer throws if the key is absent, so this relies on DictionaryLookUp adding
			// int.MaxValue first.
			var _ = _dicWithInt[int.MaxValue];
			return null;
		}

		public object DicWithNonCachedType()
		{
			var _ = _dicWithType[typeof (string)];
			return null;
		}

		/// <summary>
		/// Uses the same dictionary as DicWithNonCachedType; only the key's source differs, a
		/// stored field instead of a typeof expression.
		/// </summary>
		public object DicWithCachedType()
		{
			var _ = _dicWithType[_dicType];
			return null;
		}

		[Test]
		public void DictionaryLookUp()
		{
			_dicWithInt = new Dictionary<int, int>();
			_dicWithInt.Add(int.MaxValue, 0);

			_dicWithType = new Dictionary<Type, int>();
			_dicWithType.Add(typeof (string), 0);
			_dicType = typeof (string);

			_dicWithCachedType = new Dictionary<Type, int>();
			_dicWithCachedType.Add(_dicType, 0);

			int iterations = 100000;

			OptimizationHelper.CompareMethods(1, 10, iterations, Console.Out,
				DicWithInt,
				DicWithNonCachedType,
				DicWithCachedType
				);
		}

		/// <summary>
		/// Releases the channel to the same factory without calling the service, so only
		/// acquisition and release are timed.
		/// </summary>
		public object GetDefaultChannelFactory()
		{
			var channel = _defFac.GetChannel<ITestService>();
			_defFac.ReleaseChannel(channel);
			return null;
		}

		public object GetPooledChannelFactory()
		{
			var channel = _pooledFac.GetChannel<ITestService>();
			_pooledFac.ReleaseChannel(channel);
			return null;
		}

		/// <summary>
		/// Sends a Ping before releasing, so each iteration also performs a service call.
		/// </summary>
		public object CallDefaultChannelFactory()
		{
			var channel = _defFac.GetChannel<ITestService>();
			channel.Service.Ping(_pingReqMsg);
			_defFac.ReleaseChannel(channel);
			return null;
		}

		public object CallPooledChannelFactory()
		{
			var channel = _pooledFac.GetChannel<ITestService>();
			channel.Service.Ping(_pingReqMsg);
			_pooledFac.ReleaseChannel(channel);
			return null;
		}

		[Test]
		public void GetChannel()
		{
			int iterations = 100;

			OptimizationHelper.CompareMethods(1, 10, iterations, Console.Out,
				GetDefaultChannelFactory,
				GetPooledChannelFactory
				);
		}

		[Test]
		public void ServiceCall()
		{
			int iterations = 100;

			OptimizationHelper.CompareMethods(1, 10, iterations, Console.Out,
				CallDefaultChannelFactory,
				CallPooledChannelFactory
				);
		}
	}
}
