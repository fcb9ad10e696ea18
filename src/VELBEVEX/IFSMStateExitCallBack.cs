namespace VELBEVEX
{
    /// <summary>
    /// Told when the animator leaves a state.
    /// </summary>
    public interface IFSMStateExitCallBack
    {
        void OnStateExit(FSMType type);
    }
}
