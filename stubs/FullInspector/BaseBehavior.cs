// Stand-in for Full Inspector's BaseBehavior: a MonoBehaviour whose serialization is Unity's own here.
namespace FullInspector
{
	public class BaseBehavior : UnityEngine.MonoBehaviour { }
}
