/*
 * Scene loading and quitting as a ScriptableObject asset made from the Create menu, so its public
 * methods need no scene object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu]
public class ManageScene : ScriptableObject
{
    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
