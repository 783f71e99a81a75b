/*
 * Holds a plane's life, starting at 10, copies it into a slider each frame and starts the death
 * animation once it reaches zero. Other scripts lower it through Damage or RamDamage and raise it
 * through RestoreHealth.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FMODUnity;

public class Health : MonoBehaviour
{
    private float _life = 10f;
    
    [SerializeField]
    [EventRef] private string _audioClip;
    FMOD.Studio.EventInstance _eventInstance;
    private Animator _animator;

    [SerializeField]
    Slider _sliderOfLife;

    void Start()
    {
        _eventInstance = RuntimeManager.CreateInstance(_audioClip);
        _animator = GetComponent<Animator>();
    }

    void OnDestroy()
    {
        _eventInstance.release();
    }

    void Update()
    {
        _sliderOfLife.value = _life;
        if (_life <= 0)
        {
            Death();
        }
    }

    public void Death()
    {
        // Only sets the animator flag; the death clip's animation event then calls RedDeath or
        // BlueDeath, which change the scene.
        _animator.SetBool("ManDown", true);
    }

    public void RestoreHealth(int _recharge)
    {
        
        // The check comes before the addition, so the last step can pass 10: 9.99 plus 5 times
        // 0.02 gives 10.09.
        if (_life <= 10f)
        {
            _life += _recharge * Time.deltaTime;
        }
    }

    public void RamDamage(int _damage)
    {
        _life -= _damage;
    }

    public void Damage(int _damage)
    {
        _life -= _damage;
    }

    /// <summary>
    /// A red plane dying loads the blue winner scene, and BlueDeath does the reverse.
    /// </summary>
    public void RedDeath()
    {
        SceneManager.LoadScene("BlueWinner");
    }

    public void BlueDeath()
    {
        SceneManager.LoadScene("RedWinner");
    }


}
