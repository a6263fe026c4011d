/// <summary>
/// Steam achievement IDs. Achievments sends each name through ToString, so the names must match
/// the ones registered on Steam.
/// </summary>
public enum Achievement
{
    ACH_ELECTRO,
    ACH_BOMB,
    ACH_VAGON,
    ACH_CLOTH,
    ACH_TV,
    ACH_GAIKI,
    ACH_CHARGE,
    ACH_MECHANISM,
    ACH_HAZARD,
    ACH_DEATH,
    ACH_SNAIL,
    ACH_MONSTER,
    ACH_WORLDHAZARD,
    ACH_DEADWORLD,
    ACH_LABYRINTH,
    ACH_FINALLE,
    ACH_BADFINALLE,
    ACH_LONY
}
