/// <summary>
/// The kind of value a Savable holds.
/// </summary>
public enum SavableType
{
    Float,
    Int,
    String
}
