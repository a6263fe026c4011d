/// <summary>
/// The spider's two states; the other enemies use AI_State.
/// </summary>
public enum AIState
{
    Calm,
    Chase
}
