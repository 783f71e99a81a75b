/*
 * While the repair button is held, the plane regains health and loses control: Movement and
 * Shooting are disabled and gravity is set to 1, so it falls while healing. Releasing the button
 * turns both scripts back on, restores Movement's _gravity and fades out the repair sound.
 */
using UnityEngine;
using FMODUnity;

[RequireComponent(typeof(Rigidbody2D))]
public class FixItFelix : MonoBehaviour
{
    Movement _moveScript;
    Health _health;
    Shooting _shoot;
    [SerializeField] 
    private int _healtPerSec;
    [SerializeField] 
    private string _fixItButton;
    Rigidbody2D _rb2D;
    [SerializeField] 
    [EventRef] private string _audioClip;
    FMOD.Studio.EventInstance _eventInstance;


    void Start()
    {
        _moveScript = GetComponent<Movement>();
        _health = GetComponent<Health>();
        _shoot = GetComponent<Shooting>();
        _rb2D = GetComponent<Rigidbody2D>();
        _eventInstance = RuntimeManager.CreateInstance(_audioClip);
    }

    void OnDestroy()
    {
        _eventInstance.release();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton(_fixItButton))
        {
            // RestoreHealth scales this by Time.deltaTime, so _healtPerSec is health per second.
            _health.RestoreHealth(_healtPerSec);
            _moveScript.enabled = false;
            _shoot.enabled = false;
            _rb2D.gravityScale = 1f;
            if (Input.GetButtonDown(_fixItButton))
            {
                // Only the press frame starts the sound, so holding the button does not restart it
                // each frame.
                _eventInstance.start();
            }
            
        }
        else
        {
            _moveScript.enabled = true;
            _shoot.enabled = true;
            _rb2D.gravityScale = _moveScript._gravity;
            _eventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
    }
}
