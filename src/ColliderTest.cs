using UnityEngine;

/// <summary>
/// On click over its own collider, moves the object to 100 units along the ray.
/// </summary>
public class ColliderTest : MonoBehaviour 
{
	public Collider coll;
	
	// Use this for initialization
	void Start() 
	{
	    coll = GetComponent<Collider>();
	}
	
	// Update is called once per frame
	void Update() 
	{
	    if (Input.GetMouseButtonDown(0))
		{
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (coll.Raycast (ray, out hit, 100.0f))
			{
				transform.position = ray.GetPoint(100);
				Debug.Log("rofl");
			}
		}
	}
}
