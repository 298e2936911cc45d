/*
 * Raises GlobalVariables.disableGUI while a pointer presses or drags this object, and lowers it
 * when the drag ends or the pointer lifts without dragging.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollBarDisableRotOfModel : MonoBehaviour, IPointerUpHandler,IEventSystemHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler
{


	public void OnBeginDrag(PointerEventData eventData)
	{
		Debug.Log("OnBeginDrag: " + gameObject.name);
		GlobalVariables.disableGUI = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		Debug.Log("OnEndDrag: " + gameObject.name);
		GlobalVariables.disableGUI = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Debug.Log("OnPointerDown: " + gameObject.name);
		GlobalVariables.disableGUI = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{

		// A release that ends a drag leaves the flag set here, and OnEndDrag clears it instead.
		if (!eventData.dragging)
		{
			GlobalVariables.disableGUI = false;
		}

	}
	
}
