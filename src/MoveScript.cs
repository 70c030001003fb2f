/*
 * Press-and-hold buttons: pressing stores this button's direction under "CircleDirection" and
 * releasing stores 0, which CircleMove reads every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public int direction;
    //left 1
    //right -1

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayerPrefs.SetInt("CircleDirection", direction);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PlayerPrefs.SetInt("CircleDirection", 0);
    }
}
