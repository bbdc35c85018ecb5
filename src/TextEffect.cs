/*
 * Animates a UI Text on enable by starting a coroutine by name, chosen from effectText, and stops
 * it by the same name on disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextEffect : MonoBehaviour
{
    public enum EffectType
    {
        DEFAULT,
        BLINK,
        TOP_DOWN
    }

    public EffectType effectText;     // 이펙트 종류

    string effectName;               // 코루틴용 문자열

    float time;

    void OnEnable()
    {
        switch(effectText)
        {
            case EffectType.BLINK:
                effectName = "TextBlink";
                StartCoroutine(effectName);
                break;
            case EffectType.TOP_DOWN:
                effectName = "TextTopDown";
                StartCoroutine(effectName);
                break;
            default:
                break;
        }
    }

    void OnDisable()
    {
        StopCoroutine(effectName);
    }

    /// <summary>
    /// Loops every frame: for time below 0.5 the alpha falls from 1 toward 0.5, then jumps to 0.5
    /// and rises to 1, and once time passes 1 it restarts; for example, time 0.2 gives alpha 0.8
    /// and time 0.7 gives 0.7.
    /// </summary>
    IEnumerator TextBlink()
    {
        time = 0f;

        while (true)
        {
            if(time < 0.5f)
            {
                GetComponent<Outline>().effectColor = new Color(0f, 0f, 0f, 1f - time);
                GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f - time);
            }
            else
            {
                GetComponent<Outline>().effectColor = new Color(0f, 0f, 0f, time);
                GetComponent<Text>().color = new Color(1f, 1f, 1f, time);

                if (time > 1f) time = 0f;
            }

            time += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Waits one frame and ends without changing the text.
    /// </summary>
    IEnumerator TextTopDown()
    {
        yield return new WaitForEndOfFrame();
    }
}
