/// <summary>
/// Four creature states, valued zero to three in declaration order.
/// </summary>
public enum CREATURE_STATE
{
    Chase,
    Patrol,
    Idle,
    Attack
}
