/*
 * Relays hits and alert calls from a body-part collider to the TerroristAI found on the root
 * object in Start.
 */
using UnityEngine;

public class Damage : MonoBehaviour {
	
	
	public  TerroristAI _parent;
	
	void Start () {
		
		if(transform.root.gameObject.GetComponent<TerroristAI>()){
			_parent = transform.root.gameObject.GetComponent<TerroristAI>();
		}

	}
	
	public void setAlerted(){
		_parent.setAlert();
	}

    public void ApplyDamage(float dmg , Vector3 dir)
    {
        if(gameObject.tag != "Head"){
			_parent.ApplyDamage(dmg , dir , gameObject.tag);
		}else{
			// Head hits ignore dmg and apply 120, which exceeds the default Health of 100.
			_parent.ApplyDamage(120f , dir , gameObject.tag);
		}
	}
}
