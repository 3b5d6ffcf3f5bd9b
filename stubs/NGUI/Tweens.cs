// Stand-in for NGUI: UITweener and TweenAlpha, TweenPosition, TweenTransform.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public float tweenFactor;

	float direction = 1f;
	float waited;

	public void PlayForward()
	{
		Play(1f);
	}

	public void PlayReverse()
	{
		Play(-1f);
	}

	void Play(float dir)
	{
		direction = dir;
		if (!enabled)
		{
			enabled = true;
			waited = 0f;
		}
	}

	public void ResetToBeginning()
	{
		waited = 0f;
		tweenFactor = direction < 0f ? 1f : 0f;
		OnUpdate(tweenFactor);
	}

	// Moves the factor in unscaled time once the delay has passed; at either end it stops (NGUI's Once).
	void Update()
	{
		// Always unscaled, linear and without callbacks: unlike NGUI, this stub has no
		// ignoreTimeScale switch, animation curve, easing method or onFinished list.
		float dt = RealTime.deltaTime;
		waited += dt;
		if (waited < delay)
		{
			return;
		}
		tweenFactor += duration == 0f ? direction : direction * dt / duration;
		if (direction > 0f ? tweenFactor >= 1f : tweenFactor <= 0f)
		{
			tweenFactor = direction > 0f ? 1f : 0f;
			enabled = false;
		}
		OnUpdate(tweenFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		GetComponentInChildren<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor)
	{
		transform.position = Vector3.Lerp(from.position, to.position, factor);
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
	}
}
