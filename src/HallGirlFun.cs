/*
 * Restarts the assigned particle system whenever either photo method is called.
 */
using UnityEngine;

public class HallGirlFun : MonoBehaviour {

    public ParticleSystem partSys;
    public void takePhoto1()
    {
        partSys.Stop();
        partSys.Play();
    }

    public void takePhoto2()
    {
        partSys.Stop();
        partSys.Play();
    }
}
