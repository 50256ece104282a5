// Stand-in for the iTween tweening library, which is not on this machine: MoveBy and
// PunchPosition over game time, the ease types that the game uses, and the oncomplete callback.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutQuad,
        easeOutBack
    }

    private Hashtable args;

    private bool punch;

    private Vector3 amount;

    private Vector3 start;

    private float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>Moves the target by x, y, z over time after delay, then sends oncomplete.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    /// <summary>Shakes the target by x, y, z and brings it back, again and again with looptype loop.</summary>
    public static void PunchPosition(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    private static void Launch(GameObject target, Hashtable args, bool punch)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.punch = punch;
        tween.amount = new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
        tween.start = target.transform.position;
    }

    private static float Number(Hashtable args, string key)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : 0;
    }

    private void Update()
    {
        this.elapsed += Time.deltaTime;
        float time = Number(this.args, "time");
        float t = Mathf.Clamp01((this.elapsed - Number(this.args, "delay")) / time);
        if (this.punch)
        {
            this.transform.position = this.start + this.amount * (float)(Math.Sin(t * 2 * Math.PI) * (1 - t));
        }
        else
        {
            this.transform.position = this.start + this.amount * Ease((EaseType)this.args["easetype"], t);
        }
        if (t < 1)
        {
            return;
        }
        if (this.punch && "loop".Equals(this.args["looptype"]))
        {
            this.elapsed = 0;
            return;
        }
        this.enabled = false;
        if (this.args.Contains("oncomplete"))
        {
            GameObject target = this.args.Contains("oncompletetarget") ? (GameObject)this.args["oncompletetarget"] : this.gameObject;
            target.SendMessage((string)this.args["oncomplete"], this.args["oncompleteparams"]);
        }
    }

    private static float Ease(EaseType type, float t)
    {
        if (type == EaseType.easeOutQuad)
        {
            return t * (2 - t);
        }
        t = t - 1;
        return t * t * (2.70158f * t + 1.70158f) + 1;
    }
}
