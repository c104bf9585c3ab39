/*
 * On Start, collects every ParticleSystem under this object, adds TimeDelay to each one's start
 * delay and plays it, so the whole effect begins TimeDelay seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Delay_Add : MonoBehaviour
{
    public float TimeDelay;
    public ParticleSystem[] LiZi;
    public void Awake()
    {
    }
    private void Start()
    {
        LiZi = gameObject.GetComponentsInChildren<ParticleSystem>();
        foreach (var s in LiZi)
        {
            s.playOnAwake = true;
            s.startDelay = s.startDelay + TimeDelay;
            s.Play();
        }
        
    }
    private void Update()
    {
    
    }

    private void bo()
    {
        foreach (var s in LiZi)
        {
            Invoke("bo", TimeDelay);
            s.Play();
        }
    }
}
