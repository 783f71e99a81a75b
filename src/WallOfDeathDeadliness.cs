/*
 * Starts the death animation of any Player-tagged object that enters this trigger.
 */
using UnityEngine;

public class WallOfDeathDeadliness : MonoBehaviour
{
    private Health _health;
    private void OnTriggerEnter2D(Collider2D other)
    {
        _health = other.GetComponent<Health>();
        if (other.gameObject.tag == "Player")
        {
            _health.Death();
        }
    }
}
