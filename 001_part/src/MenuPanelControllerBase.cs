/*
 * When the panel is enabled and `firstSelected` is set, that object becomes the EventSystem's
 * first and current selection, so keyboard or gamepad navigation starts there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuPanelControllerBase : MonoBehaviour
{
    public GameObject firstSelected;

    public virtual void OnEnable()
    {
        if ((bool)firstSelected)
        {
            EventSystem.current.firstSelectedGameObject = firstSelected;
            EventSystem.current.SetSelectedGameObject(firstSelected);
        }
    }

    public virtual void Main()
    {
    }
}
