// Stand-in for NGUI: UIProgressBar and UISlider (value in 0..1, onChange run when it changes).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue)
			{
				return;
			}
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}

	// Nothing is drawn, so there is nothing to refresh.
	public void ForceUpdate()
	{
	}
}

public class UISlider : UIProgressBar
{
}
