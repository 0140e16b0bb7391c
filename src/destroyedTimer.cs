using UnityEngine;

/// <summary>
/// Destroys its own GameObject _timeToDestroy seconds after Start.
/// </summary>
public class destroyedTimer : MonoBehaviour {

    public float _timeToDestroy = 2f;

	// Use this for initialization
	void Start () {
        Destroy(this.gameObject, _timeToDestroy);
	}
	
}
