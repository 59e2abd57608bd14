/// <summary>
/// Two sides; TeamA, as value 0, is the default.
/// </summary>
public enum Teams
{
    TeamA,
    TeamB
}
