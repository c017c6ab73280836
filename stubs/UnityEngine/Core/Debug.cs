// Stand-in for Unity's Debug: every message is one line on standard output (engine stand-in).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild => false;

		public static void Log(object message) => Console.WriteLine(message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);

		public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
	}
}
