namespace VELBEVEX
{
    /// <summary>
    /// An entry of a weighted random draw.
    /// </summary>
    public interface IWeight
    {
        int Weight { get; }
    }
}
