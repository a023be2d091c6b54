using UnityEngine;

/// <summary>
/// Destroys its own object _timer seconds after Start, which fits short-lived effects such as
/// blood.
/// </summary>
public class DestroyGameObj : MonoBehaviour {

	public float _timer;
	
	void Start () {
		//Xoa doi tuong trong unity
		Destroy(gameObject,_timer);
	}
	
	
	void Update () {
	}
}
