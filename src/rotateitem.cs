/*
 * Spins this object about its local X axis at 25 degrees per second.
 */
using UnityEngine;

public class rotateitem : MonoBehaviour
{
    private void Update()
    {
        transform.Rotate(new Vector3(Time.deltaTime * 25f, 0, 0));
    }
}
