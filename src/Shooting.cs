/*
 * On each press of the fire button, takes an inactive bullet from the shared pool, places it at
 * _firePoint with its rotation and activates it with a sound.
 */
using UnityEngine;
using FMODUnity;

public class Shooting : MonoBehaviour
{
    [SerializeField]
    private Transform _firePoint;
    [SerializeField]
    private string _fireButton;

    [SerializeField]
    [EventRef] private string _audioClip;
    FMOD.Studio.EventInstance _eventInstance;

    void Start()
    {
        _eventInstance = RuntimeManager.CreateInstance(_audioClip);
    }

    void OnDestroy()
    {
        _eventInstance.release();
    }

    void Update()
    {
        if (Input.GetButtonDown(_fireButton))
        {
            GameObject _bullet = ObjectPooler.SharedInstance.GetPooledObject();
            // When every pooled bullet is in flight, the press does nothing, not even the sound.
            if (_bullet != null)
            {
                _eventInstance.start();
                _bullet.transform.position = _firePoint.transform.position;
                _bullet.transform.rotation = _firePoint.transform.rotation;
                _bullet.SetActive(true);
            }
        }
    }
}
