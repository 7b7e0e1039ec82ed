// Stand-in for the unpublished CodeMadeSimple.Common.Tests library, written from its callers.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CodeMadeSimple.Common.Tests
{
	public static class OptimizationHelper
	{
		public static void CompareMethods(int warmUpRounds, int rounds, int iterations, TextWriter output, params Func<object>[] methods)
		{
			var times = new double[methods.Length];
			for (var round = 0; round < warmUpRounds + rounds; round++)
				for (var m = 0; m < methods.Length; m++)
				{
					var watch = Stopwatch.StartNew();
					for (var i = 0; i < iterations; i++)
						methods[m]();
					if (round >= warmUpRounds)
						times[m] += watch.Elapsed.TotalMilliseconds / rounds;
				}
			var fastest = times.Min();
			for (var m = 0; m < methods.Length; m++)
				output.WriteLine("{0,-28}{1,12:F3} ms/round{2,8:F2}x", methods[m].Method.Name, times[m], times[m] / fastest);
		}
	}
}
