/*
 * Toggles pause on the Cancel button: pausing sets timeScale to 0, shows the menu and deactivates
 * both players, and resuming reverses all three. Start and Resume both force the unpaused state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject _theMenu;
    private bool _isPaused;

    [SerializeField]
    private GameObject _player1;
    [SerializeField]
    private GameObject _player2;

    // Start is called before the first frame update
    void Start()
    {
        Pausing(1, false, true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Cancel") && !_isPaused)
        {
            Pausing(0, true, false);
        }
        else if (Input.GetButtonDown("Cancel") && _isPaused)
        {
            Pausing(1, false, true);
        }
    }

    void Pausing(int _time, bool _paused, bool _playersActive)
    {
        // The int 0 or 1 is converted to float; 0 also stops physics and scaled timers.
        Time.timeScale = _time;
        _theMenu.SetActive(_paused);
        _isPaused = _paused;

        _player1.SetActive(_playersActive);
        _player2.SetActive(_playersActive);
    }


    public void Resume()
    {
        Pausing(1, false, true);
    }
}
