// Stand-in for LeanTween: move(gameObject, to, time) tweens the world position linearly by scaled time,
// advanced from the Update of a hidden "~LeanTween" GameObject; setOnComplete runs at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal Transform trans;
	internal Vector3 to;
	internal float time;
	internal float passed;
	internal bool started;
	internal Vector3 from;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		if (runner == null) {
			tweens.Clear();
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		LTDescr d = new LTDescr();
		d.trans = gameObject.transform;
		d.to = to;
		d.time = time;
		tweens.Add(d);
		return d;
	}

	void Update()
	{
		foreach (LTDescr d in tweens.ToArray()) {
			// A destroyed object ends its tween silently.
			if (d.trans == null) {
				tweens.Remove(d);
				continue;
			}
			if (!d.started) {
				d.started = true;
				d.from = d.trans.position;
			}
			d.passed += Time.deltaTime;
			if (d.time <= 0f || d.passed >= d.time) {
				d.trans.position = d.to;
				tweens.Remove(d);
				if (d.onComplete != null) {
					d.onComplete();
				}
			} else {
				d.trans.position = Vector3.Lerp(d.from, d.to, d.passed / d.time);
			}
		}
	}
}
