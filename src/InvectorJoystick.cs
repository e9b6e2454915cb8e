using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen stick. stopMovement keeps the player still; direction is what the stick holds
/// while dragged.
/// </summary>
public class InvectorJoystick : MonoBehaviour
{
    public bool stopMovement;
    public Vector2 direction;

    public void OnPointerUp(PointerEventData eventData)
    {
        direction = Vector2.zero;
    }
}
