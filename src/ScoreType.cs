/// <summary>
/// Lists score kinds; NORMAL is the only member, with underlying value 0.
/// </summary>
public enum ScoreType
{
    NORMAL,
};
