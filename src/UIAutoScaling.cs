/*
 * Pulses the object's scale in an endless loop of 1, 0.95, 1, 1.05, 1. Each step takes 0.75 s
 * linearly, so one cycle lasts 3 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI自动缩放
/// </summary>
public class UIAutoScaling : MonoBehaviour
{
    private float Speed = 0.75f;
    bool isInit;
    Sequence sequence;
    public bool isOnEnable = false;

    private void OnEnable()
    {
        // Scaling starts by itself only when isOnEnable is set; otherwise a caller must call
        // StartScaling.
        if (isOnEnable)
            StartScaling();
    }

    public void StartScaling()
    {
        // Killing the old sequence and resetting scale to one lets this be called repeatedly
        // without stacking tweens or drifting.
        sequence?.Kill();
        transform.localScale = Vector3.one;
        sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(Vector3.one * 0.95f, Speed).SetEase(Ease.Linear));
        sequence.Append(transform.DOScale(Vector3.one, Speed).SetEase(Ease.Linear));
        sequence.Append(transform.DOScale(Vector3.one * 1.05f, Speed).SetEase(Ease.Linear));
        sequence.Append(transform.DOScale(Vector3.one, Speed).SetEase(Ease.Linear));
        sequence.SetLoops(-1);
        sequence.Play();
    }

    public void StopScaling()
    {
        // The scale is left wherever the tween stopped.
        sequence?.Kill();
    }

    private void OnDestroy()
    {
        // The sequence loops forever, so it is killed with its object.
        sequence?.Kill();
    }
}
