/*
 * Relays Unity's six 2D collision and trigger messages to events that pass along this GameObject
 * and the contact data, so other code can subscribe without writing its own component. Get returns
 * the existing listener or adds one, so repeated calls share a single instance.
 */
using UnityEngine;
public class CollisionEventListener : MonoBehaviour
{
	/// <summary>
	/// Collision events receive the full Collision2D with contact data; trigger events below get
	/// only the other Collider2D.
	/// </summary>
	public delegate void Collision2DDelegate (GameObject go, Collision2D other);
	public event Collision2DDelegate onEnterCollision;
	public event Collision2DDelegate onStayCollision;
	public event Collision2DDelegate onExitCollision;	
	
	public delegate void Trigger2DDelegate (GameObject go, Collider2D other);
	public event Trigger2DDelegate onEnterTrigger;
	public event Trigger2DDelegate onStayTrigger;
	public event Trigger2DDelegate onExitTrigger;
	
	
	/// <summary>
	/// Unity sends these 2D messages only when a Rigidbody2D takes part in the contact.
	/// </summary>
	void OnCollisionEnter2D (Collision2D collision)
	{
		if(onEnterCollision != null) onEnterCollision(gameObject,collision);
	}
	
	void OnCollisionStay2D (Collision2D collision)
	{
		if(onStayCollision != null) onStayCollision(gameObject,collision);
	}
	
	void OnCollisionExit2D (Collision2D collision)
	{	
		if(onExitCollision != null) onExitCollision(gameObject,collision);
	}
	
	void OnTriggerEnter2D (Collider2D collision)
	{
		if(onEnterTrigger != null) onEnterTrigger(gameObject,collision);
	}
	
	void OnTriggerStay2D (Collider2D collision)
	{
		if(onStayTrigger != null) onStayTrigger(gameObject,collision);
	}
	
	void OnTriggerExit2D (Collider2D collision)
	{
		if(onExitTrigger != null) onExitTrigger(gameObject,collision);
	}
	
	public static CollisionEventListener Get (GameObject gameObject)
	{
		CollisionEventListener listener = gameObject.GetComponent<CollisionEventListener>();
		
		if(listener == null)
		{
			listener = gameObject.AddComponent<CollisionEventListener>();
		}
		
		return listener;
	}
}
