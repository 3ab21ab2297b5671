// Stand-in for the iTween plug-in: no animation. A tween waits its "delay" and "time" (times the
// loop count), then applies its end value and sends its "onupdate" and "oncomplete" messages, as a
// finished tween does. Endless loops never finish; Stop ends the tweens on an object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeInOutSine }
    public enum LoopType { none, loop, pingPong }

    private bool _stopped;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        // A trailing odd argument is silently dropped here; iTween's Hash logs an error and
        // returns null for an odd argument count.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, null);
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, args, null);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var position = (Vector3)args["position"];
        Launch(target, args, t =>
        {
            if (Equals(args["islocal"], true))
            {
                t.localPosition = position;
            }
            else
            {
                t.position = position;
            }
        });
    }

    /// <summary>Moves by the amount in world space when the tween ends.</summary>
    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("time", time), t => t.position += amount);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var scale = (Vector3)args["scale"];
        Launch(target, args, t => t.localScale = scale);
    }

    /// <summary>A punch ends at the scale it started from, so nothing changes.</summary>
    public static void PunchScale(GameObject target, Vector3 amount, float time) { }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween._stopped = true;
            Destroy(tween);
        }
    }

    private static void Launch(GameObject target, Hashtable args, Action<Transform> apply)
    {
        var tween = target.AddComponent<iTween>();
        tween.StartCoroutine(tween.Run(args, apply));
    }

    private static float Number(Hashtable args, string key, float value)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
    }

    private IEnumerator Run(Hashtable args, Action<Transform> apply)
    {
        int loops = (int)Number(args, "loopcount", 0);
        bool looping = args.ContainsKey("looptype") && (LoopType)args["looptype"] != LoopType.none;
        if (looping && loops <= 0)
        {
            yield break;
        }
        yield return new WaitForSeconds(Number(args, "delay", 0) + Number(args, "time", 1) * Math.Max(1, loops));
        if (_stopped)
        {
            yield break;
        }
        if (apply != null)
        {
            apply(transform);
        }
        object value = args["onupdateparams"] ?? (args["to"] is IConvertible ? Convert.ToSingle(args["to"]) : args["to"]);
        // onupdate is sent once, after the end, with the end value or onupdateparams; iTween sends
        // it on every frame with the current value.
        Send(args, "onupdate", value);
        Send(args, "oncomplete", args["oncompleteparams"]);
        Destroy(this);
    }

    private void Send(Hashtable args, string callback, object value)
    {
        var method = args[callback] as string;
        if (method == null)
        {
            return;
        }
        var receiver = args[callback + "target"] as GameObject ?? gameObject;
        receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
