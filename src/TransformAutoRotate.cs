/*
 * Spins this transform by angle degrees per second, every frame.
 */
using UnityEngine;

public class TransformAutoRotate : MonoBehaviour {

    public Vector3 angle = new Vector3(0, 0, 180);

    void Update()
    {
        transform.Rotate(angle * Time.deltaTime);
    }
}
