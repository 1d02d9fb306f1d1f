// Stand-in for the CameraFade script (full-screen colour fade): the colour's alpha runs over time after
// a delay, then the callback is called.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Color CurrentColor = new Color(0, 0, 0, 0);
	Color m_From, m_To;
	float m_Delay, m_Duration, m_Elapsed;
	Action m_OnFinish;
	bool m_Running;

	public static void StartAlphaFade(Color color, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish)
	{
		CameraFade fade = FindObjectOfType(typeof(CameraFade)) as CameraFade;
		if (fade == null) fade = new GameObject("CameraFade").AddComponent<CameraFade>();
		Color clear = new Color(color.r, color.g, color.b, 0);
		fade.m_From = isFadeIn ? color : clear;
		fade.m_To = isFadeIn ? clear : color;
		fade.CurrentColor = fade.m_From;
		fade.m_Delay = fadeDelay;
		fade.m_Duration = fadeDuration;
		fade.m_Elapsed = 0;
		fade.m_OnFinish = OnFadeFinish;
		fade.m_Running = true;
	}

	/// <summary>
	/// This stub only works out CurrentColor and draws nothing, whereas the real CameraFade script
	/// paints the colour over the screen.
	/// </summary>
	void Update()
	{
		if (!m_Running) return;
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed < m_Delay) return;
		float t = m_Duration > 0 ? Mathf.Clamp01((m_Elapsed - m_Delay) / m_Duration) : 1;
		CurrentColor = Color.Lerp(m_From, m_To, t);
		if (t < 1) return;
		m_Running = false;
		Action done = m_OnFinish;
		m_OnFinish = null;
		if (done != null) done();
	}
}
