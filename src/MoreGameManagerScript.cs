/// <summary>
/// An empty class with no members; it forwards nothing to Android.
/// </summary>
public class MoreGameManagerScript
{
}
