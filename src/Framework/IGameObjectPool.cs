namespace Framework
{
    /// <summary>
    /// The GameObject pool module.
    /// </summary>
    public interface IGameObjectPool : IModule
    {
    }
}
