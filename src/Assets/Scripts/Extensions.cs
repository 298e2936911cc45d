using UnityEngine;

static class Extensions
{
	public static Animator Animator(this GameObject getAnimaatora)
	{
		return getAnimaatora.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this GameObject getAnimaatora)
	{
		return getAnimaatora.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this GameObject getAnimaatora)
	{
		return getAnimaatora.GetComponent<SpriteRenderer>();
	}

	public static Animator Animator(this Transform getAnimaatora)
	{
		return getAnimaatora.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this Transform getAnimaatora)
	{
		return getAnimaatora.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this Transform getAnimaatora)
	{
		return getAnimaatora.GetComponent<SpriteRenderer>();
	}
}
