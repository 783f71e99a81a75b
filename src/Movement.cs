/*
 * Reads two named input axes each frame into a velocity that FixedUpdate applies to the
 * Rigidbody2D, and turns the plane to face its horizontal motion.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody2D))]
public class Movement : MonoBehaviour
{
    [SerializeField]
    private string _horizontal;
    [SerializeField]
    private string _vertical;

    [SerializeField]
    private Slider _slider;
    
    [SerializeField] 
    private float _moveSpeed = 5f;

    public float _gravity = 1.5f;
    

    private Vector2 _moveAxis;
    private Rigidbody2D _rb2D; 

    [SerializeField]
    bool facingRight;

    private Animator _animator;

    void Start()
    {
        _rb2D = GetComponent<Rigidbody2D>();
        _rb2D.gravityScale = _gravity;
        _animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {   
        _moveAxis.x = Input.GetAxis(_horizontal) * _moveSpeed;
        // Vertical speed is two less than horizontal: with _moveSpeed at 5, full stick gives 3.
        _moveAxis.y = Input.GetAxis(_vertical) * (_moveSpeed - 2);
        
        _animator.SetFloat("Vertical", _moveAxis.y);

        if (!facingRight && _moveAxis.x > 0)
        {
            Flip();
        }
        if (facingRight && _moveAxis.x < 0)
        {
            Flip();
        }
    }

    void Flip()
    {
        facingRight = !facingRight;
        transform.Rotate(0, 180, 0);
        // The slider gets the same half turn as the plane.
        _slider.transform.Rotate(0, 180, 0);
    }

    private void FixedUpdate()
    {
        // This overwrites velocity every physics step, so gravity has no lasting effect while this
        // script is enabled.
        _rb2D.velocity = _moveAxis;
    }
}
