namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method that runs when the module loads. .NET Framework 4.8 lacks this attribute;
    /// the compiler needs only its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
