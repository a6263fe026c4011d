/// <summary>
/// Holds no named members, so only its default zero exists.
/// </summary>
public enum UpgradeType
{
}
