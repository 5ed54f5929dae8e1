/*
 * RingScript plays its AudioSource on a collision only if the sound is not already playing, so
 * repeated hits don't restart it. Ring is a plain data holder; it starts in DROPPED state with
 * targetRod -1.
 */
using System;
using UnityEngine;

[Serializable]
public class RingScript : MonoBehaviour
	{
		public virtual
		void OnCollisionEnter(Collision other)
		{
			if (!audio.isPlaying)
				audio.Play();
		}
}


[Serializable]
public class Ring
{
    public int ringSize;
    public int rod;
    public GameObject ringObject;
    public RingState state;
    public int targetRod;

    public Ring(int ringSize, int rod, GameObject ringObject)
    {
        this.ringSize = ringSize;
        this.rod = rod;
        this.ringObject = ringObject;
        this.state = RingState.DROPPED;
        this.targetRod = -1;
    }
}
