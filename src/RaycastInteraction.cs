using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This script checks if a raycast is hitting a collider with an IInteractable script and calls
/// to that script when the raycast makes contact.
/// </summary>
public class RaycastInteraction : MonoBehaviour
{
    private Camera thisCamera;
    public LayerMask raycastOnTap;

    private float raycastRange = 1000f;
    private IInteractable currentInteraction;

    private void Start()
    {
        thisCamera = gameObject.GetComponent<Camera>();
    }

    /// <summary>
    /// Holding a tap keeps a single interaction open. The interactable gets OnClick when the tap
    /// first lands on it and OnRelease when the finger lifts or leaves it.
    /// </summary>
    private void Update()
    {
        // if we are pressing on something in the screen and it is not a UI element
        if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject(0))
        {
            Ray ray = thisCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // raycast from the screen
            if (Physics.Raycast(ray, out hit, raycastRange, raycastOnTap))
            {
                // if we are hitting something interactable
                IInteractable hitInteractable = hit.collider.GetComponent<IInteractable>();

                // A hit beyond the interactable's own maximum distance counts as a miss and
                // releases the current interaction.
                if (hitInteractable != null && hit.distance < hitInteractable.maxInteractionDistance)
                {
                    // if this is the same object as before, do nothing
                    if (hitInteractable == currentInteraction)
                    {
                        return;
                    }

                    // else, end the interaction and start a new one
                    EndInteraction();
                    currentInteraction = hitInteractable;
                    hitInteractable.OnClick();
                    return;
                }
            }
        }

        // end the Interaction if we reach this point
        EndInteraction();
    }

    private void EndInteraction()
    {
        if (currentInteraction != null)
        {
            currentInteraction.OnRelease();
            currentInteraction = null;
        }
    }
}
