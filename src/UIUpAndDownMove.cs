/*
 * Bobs a RectTransform up by off and back in an endless loop. Each leg takes Speed seconds. The
 * rest position is recorded on first use.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIUpAndDownMove : MonoBehaviour
{
    public bool isOnEnable = true;
    public float Speed = 0.1f;
    bool isInit;
    RectTransform rTf;
    Sequence sequence;
    Vector2 pos;
    public float off = 10;
    float upPosY;

    private void OnEnable()
    {
        if (isOnEnable)
            Begin();
    }

    /// <summary>
    /// The rest position is captured only once, so later restarts return to the original spot even
    /// after stopping mid-bob.
    /// </summary>
    private void Init()
    {
        if (isInit)
            return;
        isInit = true;
        rTf = transform as RectTransform;
        pos = rTf.anchoredPosition;
        upPosY = pos.y + off;
    }

    public void Begin()
    {
        Init();
        sequence?.Kill();
        rTf.anchoredPosition = pos;
        sequence = DOTween.Sequence();
        sequence.Append(rTf.DOAnchorPosY(upPosY, Speed).SetEase(Ease.Linear));
        sequence.Append(rTf.DOAnchorPosY(pos.y, Speed).SetEase(Ease.Linear));
        sequence.SetLoops(-1);
        sequence.Play();
    }

    /// <summary>
    /// Only pauses; the sequence and current offset remain, and Begin restarts from the rest
    /// position.
    /// </summary>
    public void StopScaling()
    {
        sequence.Pause();
    }

    public void Kill()
    {
        // With no sequence running, nothing happens. Otherwise the sequence is killed and the
        // object snaps back to rest.
        if(sequence == null)
            return;
        Init();
        sequence?.Kill();
        sequence = null;
        rTf.anchoredPosition = pos;
    }
}
