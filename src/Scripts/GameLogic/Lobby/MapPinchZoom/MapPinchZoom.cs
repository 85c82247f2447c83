/*
 * Turns a two-finger touch into a zoom amount each frame. It compares how far apart the fingers
 * were on the previous frame with how far apart they are now. Create must set the callback before
 * Update sees two touches.
 */
using UnityEngine;
using System;
using SampleClassLibrary;
using Game.Table;

public class MapPinchZoom
{
	private Action<float>		m_zoomDelegate						= null;
	
	public MapPinchZoom()
	{
	}
	
	public void Create(Action<float> zoomDelegate)
	{
		m_zoomDelegate				= zoomDelegate;
	}
	
	public void Update()
	{
		if(Input.touchCount == 2)
		{
			Touch t1				= Input.GetTouch(0);
			Touch t2				= Input.GetTouch(1);
			
			Vector2 t1_pre			= t1.position - t1.deltaPosition;
			Vector2 t2_pre			= t2.position - t2.deltaPosition;
			
			float pre				= (t1_pre - t2_pre).magnitude;
			float current			= (t1.position - t2.position).magnitude;
			
			// Positive when the fingers close: for example, 200 pixels apart before and 180 now
			// gives 20. Spreading them gives a negative value.
			float dif				= pre - current;
			
			m_zoomDelegate(dif);
		}
	}
}
