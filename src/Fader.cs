using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Covers and uncovers the screen around scene loads. Its calls chain and run in order.
public class Fader : MonoBehaviour
{
    private static Fader instance;

    // How much of the screen is covered, from 0 to 1
    public float Alpha;
    private Queue<IEnumerator> steps = new Queue<IEnumerator>();
    private bool running;

    public static Fader Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("Fader");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<Fader>();
            }
            return instance;
        }
    }

    public Fader FadeIn(float duration)
    {
        return Queue(Fade(1f, duration));
    }

    public Fader LoadLevel(string sceneName)
    {
        return Queue(Load(sceneName));
    }

    public Fader FadeOut(float duration)
    {
        return Queue(Fade(0f, duration));
    }

    Fader Queue(IEnumerator step)
    {
        steps.Enqueue(step);
        if (!running)
        {
            StartCoroutine(RunSteps());
        }
        return this;
    }

    IEnumerator RunSteps()
    {
        running = true;
        while (steps.Count > 0)
        {
            IEnumerator step = steps.Dequeue();
            while (step.MoveNext())
            {
                yield return step.Current;
            }
        }
        running = false;
    }

    IEnumerator Fade(float target, float duration)
    {
        float start = Alpha;
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            Alpha = Mathf.Lerp(start, target, t / duration);
            yield return null;
        }
        Alpha = target;
    }

    IEnumerator Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        yield return null;
    }
}
