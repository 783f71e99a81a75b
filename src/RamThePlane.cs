/*
 * On colliding with a Player-tagged object, this plane takes _ramDamage, is pushed back, plays a
 * ram sound and sets the shared BoopTheSnoot flag.
 */
using UnityEngine;
using FMODUnity;

public class RamThePlane : MonoBehaviour
{
    private Health _health;
    private Rigidbody2D _rigidbody;
    [SerializeField]
    private int _ramDamage;
    private float _multiplier = 2f;
    [SerializeField]
    [EventRef] private string _audioClip;
    FMOD.Studio.EventInstance _eventInstance;

    void Start()
    {
        _health = GetComponent<Health>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _eventInstance = RuntimeManager.CreateInstance(_audioClip);
    }

    void OnDestroy()
    {
        _eventInstance.release();
    }

    private void OnCollisionEnter2D(Collision2D other) 
    {
        
        if (other.gameObject.tag.Equals("Player"))
        {
            _health.RamDamage(_ramDamage);
            // Translate defaults to local space, so the push is two units along the plane's own
            // left.
            transform.Translate(Vector2.left * _multiplier);
            _eventInstance.start();
            if (!Achievments.BoopTheSnoot)
            {
                // This is a static field, so the flag survives scene reloads.
                Achievments.BoopTheSnoot = true;
            }
        }
    }


}
