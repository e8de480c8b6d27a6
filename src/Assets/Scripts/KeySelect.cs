/*
 * On the first vertical or horizontal axis input, selects selectedObject in the event system,
 * which gives keyboard or pad navigation a starting button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KeySelect : MonoBehaviour
{
    public EventSystem eventSysyem;
    public GameObject selectedObject;

    private bool buttonSelected;


    // Update is called once per frame
    void Update()
    {
        if(Input.GetAxisRaw("Vertical") != 0 && buttonSelected == false)
        {
            eventSysyem.SetSelectedGameObject(selectedObject);
            buttonSelected = true;
        }
        else if (Input.GetAxisRaw("Horizontal") != 0 && buttonSelected == false)
        {
            eventSysyem.SetSelectedGameObject(selectedObject);
            buttonSelected = true;
        }
    }

    private void OnDisable()
    {
        // Resetting here lets the next enable select the button again.
        buttonSelected = false;
    }
}
