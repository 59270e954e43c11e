/*
 * Forwards the gem1over and gem2over calls on this object to the Collider component on its parent,
 * passing this gem's GameObject.
 */
using UnityEngine;

public class gemobj : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void gem1over()
	{
		GameObject g = transform.parent.gameObject;
		if(null != g){
			Collider c = (Collider)g.GetComponent(typeof(Collider));
			if(null!=c){
				c.gem1over(this.gameObject);
			}
		}
	}
	
	void gem2over()
	{
		GameObject g = transform.parent.gameObject;
		if(null != g){
			Collider c = (Collider)g.GetComponent(typeof(Collider));
			if(null!=c){
				c.gem2over(this.gameObject);
			}
		}
	}
}
