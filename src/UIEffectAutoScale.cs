/*
 * Scales an effect with its parent's size. In the editor at the 1080x1920 design size, Start
 * captures the parent's width and height and the effect's local scale as references. In play mode,
 * the captured scale is multiplied by the parent's width and height ratios.
 */
using UnityEngine;


[ExecuteAlways]
public class UIEffectAutoScale : VELBEVEX.Mono2Base {
    [Header("-----------图片宽高----参考值-------------")]
    public Vector3 referenceVal = Vector3.zero;

    [Header("-----------特效---------参考值-------")]
    public Vector3 referenceEffectsSizeVal = Vector3.zero;

    [Header("-----------测试-------------")]
    public bool isTest;
    private RectTransform rect;

    private int m_DesignWidth = 1080;
    private int m_DesignHeight = 1920;
    private void Start()
    {
        if (transform.parent!= null) {
            rect = transform.parent.GetComponent<RectTransform>();
        }
      

        if (Application.IsPlaying(gameObject))
        {
            CalcSize();
            // isTest registers per-frame updates so the scale keeps following parent resizes
            // during play.
            if (isTest) {
                AddOnUpdate();
            } 
        }
        else
        {
            if (Screen.width == m_DesignWidth && Screen.height == m_DesignHeight) {
                // This Vector3 is built from two values, so its z is 0; only x and y are read
                // later.
                referenceVal = new Vector3(rect.rect.width, rect.rect.height);
                referenceEffectsSizeVal = transform.localScale;
                Debug.Log("referenceEffectsSizeVal:" + referenceEffectsSizeVal);
            } else {
                Debug.Log("不在标准模式中设置");
            }
            
        }
    }


    /// <summary>
    /// Example: reference parent 1080x1920 with scale (1,1,1) and a current parent of 1200x1920
    /// gives x about 1.111 and y 1. z is copied unchanged.
    /// </summary>
    private void CalcSize() {
        Vector3 newSize = referenceEffectsSizeVal;
        newSize.x *= (rect.rect.width / referenceVal.x);
        newSize.y *= (rect.rect.height / referenceVal.y);
        transform.localScale = newSize;
    }

    protected override void OnUpdate() {
        CalcSize();
    }

    /// <summary>
    /// Fixed updates do nothing here; resizing happens per frame only.
    /// </summary>
    protected override void OnFixedUpdate() {
    }
}
