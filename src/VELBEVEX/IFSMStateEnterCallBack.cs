namespace VELBEVEX
{
    /// <summary>
    /// Told when the animator enters a state.
    /// </summary>
    public interface IFSMStateEnterCallBack
    {
        void OnStateEnter(FSMType type);
    }
}
