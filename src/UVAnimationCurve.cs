/*
 * Each frame, sets UVAnimation's offsetPerFrame on the enabled axes from the curve, scaled by
 * amount. The curve is sampled at a phase that repeats every 1/speed seconds.
 */
using UnityEngine;
public class UVAnimationCurve : MonoBehaviour
{
	public float speed = 1f;
	public float amount = 1f;
	public bool X;
	public bool Y;
	public AnimationCurve curve;
	private UVAnimation anim;
	private void Start()
	{
		anim = GetComponent<UVAnimation>();
	}
	private void Update()
	{
		if (X)
		{
			anim.offsetPerFrame.x = curve.Evaluate(Time.time * speed % 1f) * amount;
		}
		if (Y)
		{
			anim.offsetPerFrame.y = curve.Evaluate(Time.time * speed % 1f) * amount;
		}
	}
}
