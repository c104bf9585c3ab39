/*
 * Spins the object every frame at per-axis speeds in degrees per second.
 */
using UnityEngine;
using XLua;

public class RotateCube : MonoBehaviour {
    public float speed_y = 90f;
    public float speed_x = 90f;
    public float speed_z = 90f;
	
    // Update is called once per frame
    void Update () {
        // Scaling by deltaTime makes a speed of 90 a quarter turn per second on that axis.
        transform.Rotate(  speed_x*Time.deltaTime,
                            speed_y*Time.deltaTime,
                            speed_z*Time.deltaTime);
    }
}
