/*
 * Spins the object around its local negative Z axis at speed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;

public class SelfRotate : MonoBehaviour
{
    public float speed = 300;
	
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(-Vector3.forward, speed * Time.deltaTime);
    }
}
