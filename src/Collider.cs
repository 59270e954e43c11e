using UnityEngine;

/// <summary>
/// On each jewel. The first time it meets another jewel it reports the pair to ManageDis, stops
/// and shows its two halves; when both halves' animations are over the jewel is destroyed.
/// </summary>
public class Collider : MonoBehaviour {
	private bool bCollid = false;
	private bool bGem1Over = false;
	private bool bGem2Over = false;

	void OnCollisionEnter(Collision collision)
	{
		if(bCollid || null == collision.gameObject.GetComponent(typeof(Collider)))
			return;
		bCollid = true;
		ManageDis md = (ManageDis)GameObject.Find("Main Camera").GetComponent(typeof(ManageDis));
		md.ClearObj(gameObject, collision.gameObject, collision.contacts[0].point);
		Rigidbody r = (Rigidbody)GetComponent(typeof(Rigidbody));
		r.velocity = Vector3.zero;
		r.isKinematic = true;
		for(int i = 0;i<transform.childCount;i++)
		{
			GameObject g = transform.GetChild(i).gameObject;
			if(null != g.GetComponent(typeof(gemobj)))
				g.active = true;
		}
	}

	public void gem1over(GameObject obj)
	{
		obj.active = false;
		bGem1Over = true;
		if(bGem2Over)
			Destroy(gameObject);
	}

	public void gem2over(GameObject obj)
	{
		obj.active = false;
		bGem2Over = true;
		if(bGem1Over)
			Destroy(gameObject);
	}
}
