/*
 * Flies a batch of caller-supplied images from one point to another along curved paths. The
 * spawning runs as a coroutine on the shared MonoManager. Each image is placed at the start and
 * tweened for 0.5 s through a midpoint pushed sideways, and successive images bend to opposite
 * sides. The optional callback receives each image when it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating UI图片，本质是一条曲线动画，由多个源头飞向最终目标，动画过程中可替换图片;一般用来轰炸UI
/// </summary>
public class ToolsUIFloating : SingletonBase<ToolsUIFloating>
{
    public override void Init()
    {
    }

    public void Floating(Vector3 from, Vector3 to, int count, RectTransform parent, System.Func<Image> GetImage,System.Action<Image>OnFloatingTo = null)
    {
        MonoSingleton<MonoManager>.Instance.StartCoroutine(FloatingEx(from, to, count, parent, GetImage, OnFloatingTo));
    }

    private IEnumerator FloatingEx(Vector3 from, Vector3 to, int count, RectTransform parent, System.Func<Image> GetImage, System.Action<Image> OnFloatingTo = null)
    {
        // The bend point starts at the segment midpoint. (y, -x) is the from-to vector turned 90
        // degrees, so offsets move it perpendicular to the flight line.
        Vector2 pos = (from + to) / 2.0f;
        Vector2 vectorFromTo = from - to;
        Vector2 verticalVector = new Vector2(vectorFromTo.y, -vectorFromTo.x);
        Vector2 verticalVectorNor = verticalVector.normalized;

        bool toright = true;
        for (int i = 0; i < count; i++)
        {
            Vector3[] paths = new Vector3[3];
            // The random roll is divided by 20, so a roll of 100 pushes the midpoint 5 units off
            // the line.
            float offset = (float)VELBEVEX.Common.Random(150) / 20;
            if (!toright)
            {
                offset *= -1;
            }

            toright = !toright;
            Vector2 newPos = pos + verticalVectorNor * offset;

            paths[0] = from;

            paths[1] = new Vector3(newPos.x, newPos.y, from.z);

            paths[2] = to;

            Image image = GetImage();
            image.transform.position = from;
            image.rectTransform.DOPath(paths, 0.5f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.Linear).onComplete = () =>
            {
                OnFloatingTo?.Invoke(image);
            };
            // The 0.05 s wait comes only after every second image, so images spawn in pairs, one
            // curving each way.
            if (toright)
            {
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
}
