/*
 * Scrolls the road texture's vertical offset backward at speed units per second.
 */
using UnityEngine;

//Run road loops
public class RoadLoop : MonoBehaviour {

	public float speed = 2.5f;

	void Start () {
		
	}
	

	void Update () {

		float offset = Time.time*speed;
		renderer.material.mainTextureOffset = new Vector2(0,-offset);

	}
}
