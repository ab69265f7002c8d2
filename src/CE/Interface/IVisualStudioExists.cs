/*
 * Step contract for checking that Visual Studio is installed.
 */
namespace CE.Interface
{
    public interface IVisualStudioExists : IObjectBase
    {
        bool IsVisualStudioExists();
    }
}
