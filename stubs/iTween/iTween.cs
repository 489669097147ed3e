// Stand-in for the iTween add-on: MoveTo along a path over "time" with the ease given, then the
// "oncomplete" message to "oncompletetarget". Keys are read as the game writes them.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutBounce }

	Vector3[] path;
	bool local, bounce, done;
	float time, elapsed;
	GameObject completeTarget;
	string complete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves from where the object is through the path's nodes.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.local = args["islocal"] is true;
		tween.path = new[] { tween.Position }.Concat((Vector3[])args["Path"]).ToArray();
		tween.time = (float)args["time"];
		tween.completeTarget = args["oncompletetarget"] as GameObject;
		tween.complete = args["oncomplete"] as string;
		tween.bounce = args["easetype"] is EaseType.easeOutBounce;
	}

	Vector3 Position
	{
		get => local ? transform.localPosition : transform.position;
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		float t = Mathf.Min(elapsed / time, 1);
		float eased = bounce ? Bounce(t) : t;
		float along = eased * (path.Length - 1);
		int i = (int)Mathf.Min(along, path.Length - 2);
		Position = path[i] + (path[i + 1] - path[i]) * (along - i);
		if (t < 1) return;
		done = true;
		if (completeTarget) completeTarget.SendMessage(complete, SendMessageOptions.DontRequireReceiver);
	}

	static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
