/*
 * Toggle handlers for EasyTouch: two switch auto-select and picked-object auto-update, and Layer1,
 * Layer2 and Layer3 set or clear bits 8, 9 and 10 of the 3D pickable layer mask.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MultiLayerUI : MonoBehaviour
{
	public void SetAutoSelect( bool value){
		EasyTouch.SetEnableAutoSelect( value);	
	}
	public void SetAutoUpdate( bool value){
		EasyTouch.SetAutoUpdatePickedObject( value);	
	}
	
	public void Layer1(bool value){
		
		LayerMask tmpMask = EasyTouch.Get3DPickableLayer();
		
		if (value){
			tmpMask |= 1 << 8;			
		}
		else{
			// Inverting, setting the bit and inverting back clears only that bit, e.g. a mask of
			// 0x300 (layers 8 and 9) becomes 0x200.
			tmpMask = ~tmpMask;
			tmpMask |= 1 << 8;
			tmpMask = ~tmpMask;
		}
		EasyTouch.Set3DPickableLayer(tmpMask);
	}
	
	public void Layer2(bool value){
		
		LayerMask tmpMask = EasyTouch.Get3DPickableLayer();
		
		if (value){
			tmpMask |= 1 << 9;			
		}
		else{
			tmpMask = ~tmpMask;
			tmpMask |= 1 << 9;
			tmpMask = ~tmpMask;
		}
		EasyTouch.Set3DPickableLayer(tmpMask);
	}
	public void Layer3(bool value){
		
		LayerMask tmpMask = EasyTouch.Get3DPickableLayer();
		
		if (value){
			tmpMask |= 1 << 10;			
		}
		else{
			tmpMask = ~tmpMask;
			tmpMask |= 1 << 10;
			tmpMask = ~tmpMask;
		}
		EasyTouch.Set3DPickableLayer(tmpMask);
	}
}
