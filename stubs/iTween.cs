// Stand-in for iTween, outside code: a small working replacement with the two calls the scripts make.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float startTime;
    private float duration;

    /// <summary>
    /// A Hashtable of name and value pairs.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>
    /// Turns target to the angles named "x", "y" and "z" over "time" seconds; a new turn replaces
    /// the one under way.
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        Vector3 from = target.transform.rotation.eulerAngles;
        tween.from = from;
        tween.to = new Vector3(Angle(args, "x", from.x), Angle(args, "y", from.y), Angle(args, "z", from.z));
        tween.duration = Convert.ToSingle(args["time"]);
        tween.startTime = Time.time;
    }

    private static float Angle(Hashtable args, string axis, float current)
    {
        return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : current;
    }

    void Update()
    {
        float done = Math.Min(1f, (Time.time - startTime) / duration);
        transform.rotation = Quaternion.Euler(from + (to - from) * done);
    }
}
