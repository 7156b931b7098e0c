/// <summary>
/// Names three monster sizes; their values run 0 to 2 in declaration order.
/// </summary>
public enum MonSize
{
    Big,
    Middle,
    Small
}
