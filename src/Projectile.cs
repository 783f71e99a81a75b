/*
 * Flies in its facing direction without gravity and turns itself off after three seconds or on a
 * hit, so the pool can hand it out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Projectile : MonoBehaviour
{
    [SerializeField]
    private float _bulletSpeed = 5f;
    private Rigidbody2D _rb2D;

    void OnEnable()
    {
        _rb2D = GetComponent<Rigidbody2D>();
        _rb2D.gravityScale = 0f;
        // transform.right is read here, so the shooter must set the rotation before activating the
        // bullet.
        _rb2D.velocity = transform.right * _bulletSpeed;
        StartCoroutine(MyTimeInTheLight());
    }

    IEnumerator MyTimeInTheLight()
    {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        int _rando = UnityEngine.Random.Range(0, 10);
        Health _health = hitInfo.GetComponent<Health>();
        if (_health != null)
        {
            _health.Damage(1);
            gameObject.SetActive(false);
        }
        else if (_rando <= 5)
        {
            // A hit without Health stops the bullet only when _rando is 0 to 5, which is 6 of the
            // 10 values Range(0, 10) can give.
            gameObject.SetActive(false);
        }
            
    }

    
}
