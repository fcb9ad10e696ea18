namespace Framework
{
    /// <summary>
    /// A core module registered with GameFrameworkEntry.
    /// </summary>
    public interface IModule
    {
    }
}
