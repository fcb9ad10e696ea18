/*
 * Keeps an effect's anchored position in proportion to its parent's size. In the editor at the
 * 1080x1920 design size, Start records the parent size and the current position as references. In
 * play mode, Start rescales that position once. When isUpdate is set, it keeps rescaling each
 * frame through the base class's update registration.
 */
using UnityEngine;


/// <summary>
/// ExecuteAlways makes Start run in edit mode too, which the reference-capture branch depends on.
/// </summary>
[ExecuteAlways]
public class UIEffectAutoPosition : VELBEVEX.Mono2Base {
    [Header("-----------图片宽高----参考值-------------")]
    public Vector2 referenceVal = Vector2.zero;
    public Vector3 referenceV3 = Vector3.zero;

    [Header("-----------特效位置---------参考值-------")]
    public Vector2 referenceEffectsSizeVal = Vector2.zero;

    [Header("-----------测试-------------")]
    public bool isUpdate;
    private RectTransform rect;
    private RectTransform selfRect;

    /// <summary>
    /// These design sizes are used only to decide whether edit mode may capture references.
    /// </summary>
    private int m_DesignWidth = 1080;
    private int m_DesignHeight = 1920;
    private void Start()
    {
        selfRect = GetComponent<RectTransform>();
        if (transform.parent != null) {
            rect = transform.parent.GetComponent<RectTransform>();
        }
       

        // IsPlaying for this object separates real play from edit-mode execution of the same
        // Start.
        if (Application.IsPlaying(gameObject))
        {
            CalcSize();
            if (isUpdate) {
                AddOnUpdate();
            } 
        }
        else
        {
            // References are captured only at the design resolution, so the stored values describe
            // the 1080x1920 layout that CalcSize scales from.
            if (Screen.width == m_DesignWidth && Screen.height == m_DesignHeight) {
                referenceVal = new Vector2(rect.rect.width, rect.rect.height);
                referenceEffectsSizeVal = selfRect.anchoredPosition;
                Debug.Log("referenceEffectsSizeVal:" + referenceEffectsSizeVal);
            } else {
                Debug.Log("不在标准模式中设置");
            }
            
        }
    }


    /// <summary>
    /// Scales the reference position by the parent's size change; reference width 1080, parent
    /// 1200, x 100 becomes about 111.1. Needs a parent RectTransform; without a captured (nonzero)
    /// referenceVal the position is left as it is.
    /// </summary>
    private void CalcSize() {
        if (referenceVal.x == 0 || referenceVal.y == 0) {
            return;
        }
        Vector2 newPos = referenceEffectsSizeVal;
        newPos.x *= (rect.rect.width / referenceVal.x);
        newPos.y *= (rect.rect.height / referenceVal.y);
        selfRect.anchoredPosition = newPos;
    }

    protected override void OnFixedUpdate() {
        CalcSize();
    }

    protected override void OnUpdate() {
        CalcSize();
    }
}
