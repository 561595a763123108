// Stand-in for the LeanTween package, which no registry here serves: a small working tween of the
// alpha of the UI Image on an object, stepped by Engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween
{
    class Tween
    {
        public Image image;
        public float from, to, time, elapsed;
    }

    static readonly List<Tween> tweens = new List<Tween>();

    /// <summary>Moves the alpha from its value now to <paramref name="to"/> over <paramref name="time"/> seconds.</summary>
    public static void alpha(RectTransform rectTrans, float to, float time)
    {
        var image = rectTrans.GetComponent<Image>();
        tweens.Add(new Tween { image = image, from = image.color.a, to = to, time = time });
    }

    internal static void Step(float deltaTime)
    {
        foreach (var tween in tweens.ToArray())
        {
            tween.elapsed = Math.Min(tween.elapsed + deltaTime, tween.time);
            tween.image.color.a = tween.from + (tween.to - tween.from) * tween.elapsed / tween.time;
            if (tween.elapsed == tween.time) tweens.Remove(tween);
        }
    }

    internal static void Clear() => tweens.Clear();
}
