// Stand-in for the iTween animation library: MoveTo moves an object to a position over a time,
// then sends the oncomplete message to it.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInExpo }

    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// Only the position, time, easetype and oncomplete keys are read; the real iTween takes many
    /// more options.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.duration = args.ContainsKey("time") ? (float)args["time"] : 1f;
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.oncomplete = args["oncomplete"] as string;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp(elapsed / duration, 0f, 1f);
        float eased = ease == EaseType.easeInExpo && t < 1f ? (float)System.Math.Pow(2, 10 * (t - 1)) : t;
        transform.position = from + (to - from) * eased;
        if (t < 1f) return;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }
}
