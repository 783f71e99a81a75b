using UnityEngine;
using UnityEngine.UI;

public class SelectButtons : MonoBehaviour
{
    [SerializeField]
    private Button _emptyButton;
    // Start is called before the first frame update
    void Start()
    {
        // Selects the button this script is on, so keyboard and pad navigation start there.
        GetComponent<Button>().Select();
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Moving the mouse shows the cursor and moves selection to the placeholder button so
        // nothing looks highlighted.
        if (Input.GetAxisRaw("Mouse X") != 0 || Input.GetAxisRaw("Mouse Y") != 0)
        {
            Cursor.visible = true;
            _emptyButton.Select();
        }
        else if (Input.GetAxisRaw("Vertical") != 0 && Cursor.visible == true)
        {
            Cursor.visible = false;
            GetComponent<Button>().Select();
        }
    }
}
