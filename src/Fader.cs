using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades a full-screen image: FadeIn darkens it to alpha 1 and FadeOut clears it to alpha 0, each
/// over the given seconds of scaled time. A new fade stops the one running.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;

    [Header("Full-screen Image")]
    public Image FadeImage;

    void Awake()
    {
        Instance = this;
    }

    public void FadeIn(float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(1, seconds));
    }

    public void FadeOut(float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0, seconds));
    }

    IEnumerator Fade(float alpha, float seconds)
    {
        Color color = FadeImage.color;
        float start = color.a;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            color.a = start + (alpha - start) * t / seconds;
            FadeImage.color = color;
            yield return null;
        }
        color.a = alpha;
        FadeImage.color = color;
    }
}
