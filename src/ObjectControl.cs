/*
 * Static helpers that walk a GameObject's transform hierarchy to set its active state or to rewind
 * and restart particle systems.
 */
using UnityEngine;

public class ObjectControl {

	public static void DeactivateChildren(GameObject g, bool a)
	{
		g.SetActive(a);
		foreach(Transform child in g.transform){
			// Recurses, so every descendant gets the same state; DeactivateChildrenOne touches
			// only direct children.
			DeactivateChildren(child.gameObject, a);
		}
	}

	public static void DeactivateChildrenOne(GameObject g, bool a)
	{
		g.SetActive(a);
		foreach(Transform child in g.transform){
			child.gameObject.SetActive(a);
		}
	}

	public static void EnableParticles(GameObject g)
	{
		if (g.particleSystem != null)
		{
			g.particleSystem.renderer.enabled = true;
			g.particleSystem.time = 0f;
			g.particleSystem.Clear(true);
			g.particleSystem.Play(true);
		}
		foreach (Transform child in g.transform)
		{
			// Descendants are rewound and cleared through ObjClearParticles rather than played;
			// only g itself is replayed.
			ObjClearParticles(child.gameObject);
		}
	}

	public static void ObjClearParticles(GameObject g)
	{
		if (g.particleSystem != null)
		{
			g.particleSystem.time = 0f;
			g.particleSystem.Clear(true);
			if (g.particleEmitter != null)
				g.particleEmitter.ClearParticles();
		}
		foreach (Transform child in g.transform)
		{
			ObjClearParticles(child.gameObject);
		}
	}
}
