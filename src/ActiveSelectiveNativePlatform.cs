/// <summary>
/// Deactivates its own GameObject during Awake when the os field is ios; android leaves it active.
/// </summary>
public class ActiveSelectiveNativePlatform :
    UnityEngine.MonoBehaviour
{
    public enum OS
    {
        ios,
        android,
    }

    public OS os;

    void Awake()
    {
        if (os == OS.ios)
        {
            gameObject.SetActive(false);
        }
    }
}
