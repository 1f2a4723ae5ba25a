/// <summary>
/// Marks every GenericAssigner{T, U}, whatever its type arguments.
/// </summary>
public interface IGenericAssigner
{
}
