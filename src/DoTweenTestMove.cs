/*
 * Moves this object to target along a curved path. The midpoint between the two positions is
 * pushed sideways along the perpendicular of their difference, and DOTween runs a Catmull-Rom path
 * through the start, the bent midpoint and the target.
 */
using DG.Tweening;
using UnityEngine;

public class DoTweenTestMove : MonoBehaviour
{
    public RectTransform target;

    private void Start()
    {
        Utils.Delay(this, 1.5f, StartAin);
    }

    public void StartAin()
    {
        var pos = new Vector3[3];
        var midPos = (Vector2)(transform.position + target.position) / 2;
        var vectorFromTo = (Vector2)(transform.position - target.position);
        // Rotating (x, y) to (y, -x) gives a perpendicular, so (4, 0) becomes (0, -4) and the bend
        // is sideways to the line of travel.
        var verticalVector = new Vector2(vectorFromTo.y, -vectorFromTo.x);
        // Subtracting 5 makes the offset signed, so the bend can fall on either side of the line.
        midPos += verticalVector.normalized * (VELBEVEX.Common.Random(10) - 5);
        pos[0] = transform.position;
        // The midpoint takes the target's z because the 2D math above drops z.
        pos[1] = new Vector3(midPos.x, midPos.y, target.transform.position.z);
        pos[2] = target.position;
        transform.DOPath(pos, 1.3f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.Linear)
            .onComplete = () =>
        {
        };
    }

    private void Update()
    {
    }
}
