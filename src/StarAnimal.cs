using UnityEngine;

public class StarAnimal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Animation callback; needs an object named "Pannel" with an OverObj.
	/// </summary>
	void StarOver()
	{
		GameObject g = GameObject.Find("Pannel");
		OverObj o = (OverObj)g.GetComponent(typeof(OverObj));
		o.OverStar();
	}
}
