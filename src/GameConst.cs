/*
 * Holds Animator parameter hashes, computed once from their names so animator calls can pass ints
 * instead of strings. It also holds platform flags, of which only UNITY_ANDROID is set true.
 */
using UnityEngine;

public static class GameConst
{
    public static readonly int AM_Idle = Animator.StringToHash("idle");

    public static readonly int AM_Move = Animator.StringToHash("Move");

    public static readonly int AM_ChangeClothes = Animator.StringToHash("changeClothes");

    public static readonly int AM_Sitdown = Animator.StringToHash("Sitdown");

    public static readonly int AM_SitdownIdle = Animator.StringToHash("SitdownIdle");

    public static readonly int AM_SitdownIdleUp = Animator.StringToHash("SitdownIdleUp");

    /// <summary>
    /// No initializer, so this stays false, as does UNITY_IOS.
    /// </summary>
    public static readonly bool UNITY_EDITOR;

    public static readonly bool UNITY_IOS;

    public static readonly bool UNITY_ANDROID = true;
}
