/*
 * Kinds of pooled objects, valued 0, 1 and 2 by declaration order.
 */
using UnityEngine;


public enum PoolType{
	GameObject,
	AudioSource,
	ParticleSystem
}
