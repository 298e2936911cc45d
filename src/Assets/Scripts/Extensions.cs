/*
 * Extension shortcuts that fetch the Animator, TextMesh or SpriteRenderer from a GameObject or a
 * Transform; each is a single GetComponent call, so it yields null when the component is absent.
 */
using UnityEngine;

static class Extensions
{
	public static Animator Animator(this GameObject gameObject)
	{
		return gameObject.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this GameObject gameObject)
	{
		return gameObject.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this GameObject gameObject)
	{
		return gameObject.GetComponent<SpriteRenderer>();
	}

	public static Animator Animator(this Transform transform)
	{
		return transform.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this Transform transform)
	{
		return transform.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this Transform transform)
	{
		return transform.GetComponent<SpriteRenderer>();
	}
}
