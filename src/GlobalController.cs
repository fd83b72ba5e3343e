/*
 * Keeps one GlobalController reachable through Instance, exposing debug and animation flags;
 * InterfaceDataHelper holds the static selection passed from the menu to the test scene.
 */
using UnityEngine;

public class GlobalController : MonoBehaviour
{
    private static GlobalController _instance;

    public static GlobalController Instance => _instance;

    public bool IsDebug;
    public bool UseAnimations;

    private void Awake()
    {
        // A later duplicate destroys its whole GameObject and the first instance stays.
        if (_instance != null && _instance != this) Destroy(gameObject);
        else _instance = this;
    }
}

public static class InterfaceDataHelper
{
    public static TestType type;
    public static string testID;
    public static int capIndex;
    public static int questionIndex;
    public static int textIndex;

    /// <summary>
    /// Written by the menu buttons and read by the test controller as the set to show.
    /// </summary>
    public static int setIndex;
}
