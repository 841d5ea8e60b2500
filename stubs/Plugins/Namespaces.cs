// Stand-in for plug-in namespaces that src/ only names in using lines (PathologicalGames' PoolManager, U3D_Render, com.game.module.test) and for Elnodex.Debug's Debuger.
namespace PathologicalGames { }

namespace U3D_Render.Common { }

namespace com.game.module.test { }

namespace Elnodex.Debug
{
	/// <summary>A logger; writes to the engine log.</summary>
	public static class Debuger
	{
		public static bool EnableLog = true;

		public static void Log(object message) { if (EnableLog) global::UnityEngine.Debug.Log(message); }

		public static void LogError(object message) { global::UnityEngine.Debug.LogError(message); }
	}
}
