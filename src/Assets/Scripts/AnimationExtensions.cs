/*
 * Extension helpers that set a named clip on an Animation component to play forward, play
 * backward, or freeze, by setting the clip state's normalizedTime and speed before Play. The two
 * coroutine forms first wait the given seconds, so they must be run with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

internal static class AnimationExtensions {
    public static IEnumerator PlayFromStartWithWait(this Animation animation, string clipName, float wait) {
        yield return new WaitForSeconds(wait);
        animation[clipName].normalizedTime = 0.0f;
        animation[clipName].speed = 1.0f;
        animation.Play(clipName);
    }

    public static IEnumerator PlayFromEndWithWait(this Animation animation, string clipName, float wait) {
        yield return new WaitForSeconds(wait);
        // Starting just below 1 with speed -1 plays the clip backward from its end to its start.
        animation[clipName].normalizedTime = 0.99999f;
        animation[clipName].speed = -1.0f;
        animation.Play(clipName);
    }

    public static void PlayFromStart(this Animation animation, string clipName) {
        animation[clipName].normalizedTime = 0.0f;
        animation[clipName].speed = 1.0f;
        animation.Play(clipName);
    }

    public static void SetOnStart(this Animation animation, string clipName) {
        animation[clipName].normalizedTime = 0.0f;
        // Speed 0 holds the pose at the first frame instead of playing the clip.
        animation[clipName].speed = 0.0f;
        animation.Play(clipName);
    }

    public static void SetOnEnd(this Animation animation, string clipName) {
        animation[clipName].normalizedTime = 0.999f;
        animation[clipName].speed = 0.0f;
        animation.Play(clipName);
    }

    public static void PlayFromEnd(this Animation animation, string clipName) {
        animation[clipName].normalizedTime = 0.99999f;
        animation[clipName].speed = -1.0f;
        animation.Play(clipName);
    }
}
