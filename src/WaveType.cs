/// <summary>
/// Three wave levels, Low, Middle and High, valued zero to two.
/// </summary>
public enum WaveType
{
    Low,
    Middle,
    High
}
