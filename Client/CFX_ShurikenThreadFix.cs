using System.Collections;
using UnityEngine;

// This script only change the particle sys simulation state 1 frame after enabling to work around a bug in Unity 5.4.0 shuriken system
public class CFX_ShurikenThreadFix : MonoBehaviour {
	private ParticleSystem[] systems;
	void OnEnable () {
		// Cached so WaitFrame restarts the same systems stopped here.
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem system in systems) {
			system.Stop(true);
			system.Clear(true);
		}
		StartCoroutine("WaitFrame");
	}
	IEnumerator WaitFrame() {
		// Play runs one frame after Stop and Clear.
		yield return null;
		foreach (ParticleSystem system in systems) {
			system.Play(true);
		}
	}
}
