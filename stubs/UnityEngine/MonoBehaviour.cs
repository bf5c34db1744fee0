// Stand-in for the Unity engine's MonoBehaviour: the base of the class Unity attaches to its scene.
// Unity is not rebuilt here; the host creates the class and calls Start() and Update() itself.
namespace UnityEngine
{
	public class MonoBehaviour
	{
	}
}
