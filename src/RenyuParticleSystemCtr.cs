using System.Collections.Generic;
using UnityEngine;

public class RenyuParticleSystemCtr : MonoBehaviour {
	
	public List <ParticleSystem> particles;

	private void Start()
	{
		// Entries are appended to the inspector list, which must already exist.
		var particle = GetComponent<ParticleSystem>();
		if (particle != null) {
			particles.Add(particle);
		}
		// false skips inactive children; the result also includes this object's own system, which
		// was added above and is skipped here.
		ParticleSystem[] particlesTemp = GetComponentsInChildren<ParticleSystem>(false);
		foreach (ParticleSystem p in particlesTemp) {
			if (p != particle) {
				particles.Add(p);
			}
		}
	}

	public void PlayAllParticles()
	{
		if(particles != null && particles.Count > 0)
		{
			for (int i = 0; i < particles.Count; i++) {
				particles[i].Play();
			}
		}
	}


}
