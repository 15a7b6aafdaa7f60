/// <summary>
/// Allows boolean comparisons for possibly null objects
/// </summary>
/// <example> 
/// Nullable obj = someResult;
/// if (obj)
/// <c>// object exists</c>
/// </example>
public class Nullable
{
    /// <summary>
    /// Compares by reference, so any instance converts to true and null to false.
    /// </summary>
    public static implicit operator bool(Nullable o)
    {
        return !(o == null);
    }
}
