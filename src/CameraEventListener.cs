/*
 * Forwards Unity's became-visible and became-invisible messages as onEnter and onExit events; Get
 * returns the existing listener or adds one, so repeated calls share one instance.
 */
using UnityEngine;

public class CameraEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public event VoidDelegate onEnter;
	public event VoidDelegate onExit;
	
	void OnBecameVisible ()
	{
		if(onEnter != null) onEnter(gameObject);
	}
	
	void OnBecameInvisible ()
	{
		if(onExit != null) onExit(gameObject);
	}
	
	public static CameraEventListener Get (GameObject gameObject) 
	{
		CameraEventListener listener = gameObject.GetComponent<CameraEventListener>();
		
		if(listener == null)
		{
			listener = gameObject.AddComponent<CameraEventListener>();
		}
		return listener;		
	}
}
