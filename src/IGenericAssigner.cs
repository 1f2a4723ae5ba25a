// Marks every GenericAssigner<T, U>, whatever its type arguments.
public interface IGenericAssigner
{
}
