/// <summary>
/// Something the player can tap: RaycastInteraction calls OnClick when a held tap lands on it within
/// maxInteractionDistance, and OnRelease when the tap lifts or leaves it.
/// </summary>
public interface IInteractable
{
    float maxInteractionDistance { get; }

    void OnClick();

    void OnRelease();
}
