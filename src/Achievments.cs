using UnityEngine;
using UnityEngine.SceneManagement;

public class Achievments : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag survives scene loads and is shared by every instance; nothing shown ever
    /// resets it.
    /// </summary>
    public static bool BoopTheSnoot = false;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
