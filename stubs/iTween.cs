// A small replacement for iTween, the tween library: MoveTo and RotateTo with the keys the scripts use.
// A tween is a behaviour on the moved object; it runs over "time" seconds of scaled time (1 by default)
// with its ease (linear by default), changes only the axes named, then sends "oncomplete", if any, to
// "onCompleteTarget" (else to the moved object). Objects are flat here, so "islocal" changes nothing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutBounce }

	bool rotate;
	Vector3 from, to;
	float time, elapsed;
	EaseType ease;
	string oncomplete;
	GameObject target;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, true);

	static void Launch(GameObject moved, Hashtable args, bool rotate) {
		var tween = (iTween)moved.AddComponent(typeof(iTween));
		tween.rotate = rotate;
		tween.from = rotate ? moved.transform.rotation.eulerAngles : moved.transform.position;
		tween.to = new Vector3(Number(args, "x", tween.from.x), Number(args, "y", tween.from.y), Number(args, "z", tween.from.z));
		tween.time = Number(args, "time", 1);
		tween.ease = args["easeType"] is EaseType ease ? ease : EaseType.linear;
		tween.oncomplete = args["oncomplete"] as string;
		tween.target = args["onCompleteTarget"] as GameObject ?? moved;
	}

	static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Update() {
		elapsed += Time.deltaTime;
		float done = Math.Min(1, elapsed / time);
		var now = from + (to - from) * (ease == EaseType.linear ? done : InOutBounce(done));
		if (rotate) transform.rotation = Quaternion.Euler(now.x, now.y, now.z);
		else transform.position = now;
		if (done < 1) return;
		Destroy(this);
		if (!string.IsNullOrEmpty(oncomplete)) target.SendMessage(oncomplete);
	}

	static float InOutBounce(float t) => t < 0.5f ? (1 - OutBounce(1 - t * 2)) / 2 : OutBounce(t * 2 - 1) / 2 + 0.5f;

	static float OutBounce(float t) {
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}
