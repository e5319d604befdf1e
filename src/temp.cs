/*
 * Logs the pointer event data whenever this element receives a pointer press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class temp : MonoBehaviour, IPointerDownHandler{

    public void OnPointerDown(PointerEventData eventData)
    {
        print(eventData.ToString());
    }
}
