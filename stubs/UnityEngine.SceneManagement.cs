// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): scenes are built in code
// by the builders registered with StandIn.Host, and a load takes place at the end of the frame.
using StandIn;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }

		public static Scene GetActiveScene() { return new Scene { name = Host.ActiveScene }; }
	}
}
