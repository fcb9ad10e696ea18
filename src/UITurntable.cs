/*
 * Spins a transform about z toward negative angles so that it stops at a given angle. A linear
 * phase covers the remaining distance plus two full turns, then two more turns ease out. The
 * registered end action runs once and is cleared. Disabling kills both tweens, drops the action
 * and resets rotation.
 */
using DG.Tweening;
using UnityEngine;

public class UITurntable : MonoBehaviour
{
    private float rotateSpeed = 720f;
    private float angle = 0;
    private Tween firstRotate;
    private Tween secondRotate;
    System.Action action;
    /// <summary>
    /// The angle is stored, so the parameterless StartButton reuses the last target.
    /// </summary>
    public void StartButton(float angle_)
    {
        angle = angle_;
        StartReallyRotate();
    }

    public void StartButton()
    {
        StartReallyRotate();
    }

    /// <summary>
    /// Returns this so registration can be chained before StartButton.
    /// </summary>
    public UITurntable RegisterEndEvent(System.Action action_)
    {
        action = action_;
        return this;
    }

    private void OnDisable()
    {
        firstRotate?.Kill();
        secondRotate?.Kill();
        action = null;
        transform.localRotation = Quaternion.identity;
    }


    private void StartReallyRotate()
    {
        // A spin still running is stopped first, so only one tween drives the rotation.
        firstRotate?.Kill();
        secondRotate?.Kill();
        // Example: current z 30 and target 90 gives 30 - 90 = -60, wrapped to 300. Turning by 300
        // plus whole turns then ends at 90 modulo 360.
        float rotateAngle = ((transform.localEulerAngles.z % 360) + 360) % 360 - angle;
        if (rotateAngle < 0)
        {
            rotateAngle += 360;
        }
        // At 720 degrees per second, a rotateAngle of 300 makes this phase 1020 degrees over about
        // 1.42 s.
        float turnAngle = rotateAngle + 720;
        firstRotate = transform.DORotate(new Vector3(0, 0, transform.localEulerAngles.z - turnAngle), turnAngle / rotateSpeed, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
        {
            // The last two turns take 2 s with OutQuad, so the wheel slows to a stop on the
            // target.
            secondRotate = transform.DORotate(new Vector3(0, 0, transform.localEulerAngles.z - 720), (2 * 720) / rotateSpeed, RotateMode.FastBeyond360).SetEase(Ease.OutQuad).SetAutoKill(true).OnComplete(() =>
            {
                action?.Invoke();
                action = null;
            });
        });
    }
}
