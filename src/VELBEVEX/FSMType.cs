namespace VELBEVEX
{
    /// <summary>
    /// Animator states, named as the animator names them (see GameConst).
    /// </summary>
    public enum FSMType
    {
        idle,
        Move,
        changeClothes,
        Sitdown,
        SitdownIdle,
        SitdownIdleUp,
    }
}
