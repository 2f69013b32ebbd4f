namespace MideZa.Core.Creation
{
    /// <summary>
    /// Maps one type onto another.
    /// </summary>
    public interface IMapper<in TIn, out TOut>
    {
        TOut Map(TIn item);

        TOut[] Map(TIn[] items);
    }
}
