/*
 * Trigger volume that alerts the nearest parent TerroristAI when a collider tagged Player enters
 * it.
 */
using UnityEngine;

public class PlayerDetector : MonoBehaviour {
	public  TerroristAI _parent;
	void Start () {
		
		if(transform.gameObject.GetComponentInParent<TerroristAI>()){
			_parent = transform.gameObject.GetComponentInParent<TerroristAI>();
		}

	}

	void OnTriggerEnter(Collider coll){
		if(coll.tag == "Player")
			if(_parent != null){
				if(!_parent.getAlert())
				_parent.setAlert();
			}
		
	}
}
