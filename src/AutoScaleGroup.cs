/*
 * Rescales transforms to fit the current screen, using a chosen mode and a design resolution.
 * Awake runs Init, which records each target transform with its starting localScale. Start then
 * applies the mode's scale to those recorded values, so the scaling never compounds on an already
 * scaled size. Default mode stretches only this object's own x and y by the screen-to-design size,
 * while Effect mode shrinks every particle system under it evenly when the screen is narrower than
 * the design aspect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动缩放组
/// group下transform使用自动缩放系数
/// </summary>
public class AutoScaleGroup : MonoBehaviour
{
    
    
    /// <summary>
    /// 缩放类型
    /// </summary>
    private enum ScaleMode
    {
        /// <summary>
        /// 默认按屏幕与设计宽高分别缩放x和y
        /// </summary>
        Default,
        /// <summary>
        /// 特效类型使用
        /// 在屏幕宽高比小于设计比例时按屏幕压缩
        /// 否则保持原始大小不变
        /// </summary>
        Effect,
    }

    [UnityEngine.SerializeField]
    ScaleMode m_ScaleMode = ScaleMode.Effect;

    [Header("设计宽")]
    [SerializeField]
    float m_DesignWidth = 1080;
    [Header("设计高")]
    [SerializeField]
    float m_DesignHeight = 1920;

    /// <summary>
    /// Design aspect (width over height); each scale pass overwrites it, so a value set in the
    /// inspector is replaced before it is used.
    /// </summary>
    [SerializeField]
    float m_DesignScale;
    /// <summary>
    /// Screen aspect (width over height), recomputed on each scale pass.
    /// </summary>
    [SerializeField]
    float m_ScaleRate;

    List<ScaleData> m_ScaleList;

    void Awake()
	{
        Init();
    }

    void Start()
	{
        SelfAdaption();
    }

    /// <summary>
    /// 初始化缩放内容
    /// </summary>
    private void Init()
    {
        if (m_ScaleList == null)
        {
            m_ScaleList = new List<ScaleData>();
        }
        m_ScaleList.Clear();

        switch(m_ScaleMode)
        {
            case ScaleMode.Default:
                m_ScaleList.Add(new ScaleData() { transform = transform, beginScale = transform.localScale });
                break;
            case ScaleMode.Effect:
                // Passing true also picks up inactive particle systems, and the search includes
                // this object itself.
                ParticleSystem[] childParticles = transform.GetComponentsInChildren<ParticleSystem>(true);
                foreach (var particle in childParticles)
                {
                    m_ScaleList.Add(new ScaleData() { transform = particle.transform, beginScale = particle.transform.localScale });
                }
                break;
        }
    }

    /// <summary>
    /// 统一适配
    /// </summary>
    private void SelfAdaption()
    {
        switch (m_ScaleMode)
        {
            case ScaleMode.Default:
                DefaultScale();
                break;
            case ScaleMode.Effect:
                EffectScale();
                break;
        }
    }

    /// <summary>
    /// Default类型的缩放
    /// </summary>
    private void DefaultScale()
    {
        m_DesignScale = m_DesignWidth / m_DesignHeight;
        m_ScaleRate = (float)Screen.width / Screen.height;
        foreach (var item in m_ScaleList)
        {
            if (item.transform != null)
            {
                Vector3 temp = item.beginScale;
                // Example: a 1080x1920 design on a 1440x2560 screen gives x and y factors of
                // 1.333, while z keeps its starting value.
                temp.x = temp.x * (Screen.width / m_DesignWidth);
                temp.y = temp.y * (Screen.height / m_DesignHeight);
                item.transform.localScale = temp;
            }
        }
    }


    /// <summary>
    /// 特效类型缩放
    /// </summary>
    private void EffectScale()
    {
        m_DesignScale = m_DesignWidth / m_DesignHeight;
        m_ScaleRate = (float)Screen.width / Screen.height;
        foreach (var item in m_ScaleList)
        {
            if (item.transform != null)
            {
                // Only narrower screens shrink. The design gives 0.5625 and a 720x1600 screen
                // gives 0.45, so the starting scale is multiplied by 0.8; wider screens restore
                // the starting scale.
                if (m_ScaleRate < m_DesignScale)
                {
                    item.transform.localScale = item.beginScale * (m_ScaleRate / m_DesignScale);
                }
                else
                {
                    item.transform.localScale = item.beginScale;
                }
            }
        }
    }


    private class ScaleData
    {
        public Transform transform;
        public Vector3 beginScale = Vector3.one;
    }
}
