namespace CE.Interface
{
    /// <summary>
    /// Base of every type that the object factory hands out.
    /// </summary>
    public interface IObjectBase
    {
    }
}
