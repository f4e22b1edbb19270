/*
 * Lets an inventory icon be dragged. OnBeginDrag records the start position and moves the icon
 * under BasePanel. It also turns off raycast blocking so drop targets underneath receive the
 * pointer, and tells UIInventory which slot and slot type the drag came from. OnDrag makes the
 * icon follow the mouse. OnEndDrag restores raycasts, re-centres the icon under MyParent and
 * clears the shared reference.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Elvavel;

public class DragWHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// This is static, so every handler sees the one icon currently being dragged. It is null
    /// between drags.
    /// </summary>
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    public GameObject MyParent;
    public GameObject BasePanel;

    public bool equiped = false;
    public bool RequirementOK;

    public Item myItem;

    public bool foundTarget;

    void Awake()
    {
        foundTarget = false;
    }

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;

        startPosition = transform.position;

        // Without this, the dragged icon would sit over the drop slot and catch the pointer events
        // itself.
        itemBeingDragged.GetComponent<CanvasGroup>().blocksRaycasts = false;
        itemBeingDragged.transform.parent = BasePanel.transform;

        // MyParent must carry an InventorySlot, or this line fails at the start of every drag.
        UIInventory.instance.startDragSlot = MyParent.GetComponent<InventorySlot>();
        UIInventory.instance.myDragType = MyParent.GetComponent<InventorySlot>().mySlotType;

    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }


    #endregion

    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {
    
        transform.position = startPosition;

        itemBeingDragged.GetComponent<CanvasGroup>().blocksRaycasts = true;
        itemBeingDragged.transform.parent = MyParent.transform;

        itemBeingDragged.GetComponent<RectTransform>().localPosition = new Vector3(0f,0f,0f);
        foundTarget = false;
        itemBeingDragged = null;

    }

    /// <summary>
    /// Sends the icon back to its slot without clearing itemBeingDragged. An icon marked equipped
    /// also has its rotation reset and the mark removed.
    /// </summary>
    public void GoBack()
    {
        transform.position = startPosition;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
        gameObject.transform.parent = MyParent.transform;

        if(equiped)
        {
            equiped = false;
            gameObject.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f,0f,0f);
        }
    }



    #endregion
}
