/*
 * Draws an aiming line with the attached LineRenderer, starting from a fixed point set once in
 * Start. Each frame a ray is cast from Origin in the direction from this object toward
 * raycastObject; a hit tagged "Border" makes the line three points long, bending along the
 * reflected ray.
 */
using UnityEngine;


public class RefectionLine : MonoBehaviour {
	public GameObject Target;
	public GameObject Origin;
	private Vector2 Direction;
	private LineRenderer LineRend;
	public GameObject raycastObject;
	// Use this for initialization
	void Start () {
		LineRend = GetComponent<LineRenderer>();
		SetLineRend ();
	}
	
	// Update is called once per frame
	void Update () {
		
		Direction = raycastObject.transform.position - transform.position;
		Direction.Normalize();
		RaycastHit2D[] hit = Physics2D.RaycastAll(Origin.transform.position, Direction * 50.0f);
		// Each hit rewrites vertex 1 and the vertex count, so the last hit in the array sets the
		// final line.
		foreach(RaycastHit2D rhit in hit)
		{
			if (rhit.collider.gameObject.tag == "Border") 
			{
				LineRend.SetVertexCount(3);
				LineRend.SetPosition(1, rhit.point);
				Vector2 reflectDirection = Vector2.Reflect(Direction, rhit.normal);
				// Starting 0.01 units out along the normal keeps the second ray from hitting the
				// same border again.
				RaycastHit2D hit2 = Physics2D.Raycast(rhit.point + rhit.normal * 0.01f, reflectDirection * 50.0f);
				// When the reflected ray hits nothing, the line ends 50 units along the
				// reflection.
				LineRend.SetPosition(2, hit2.collider != null ? hit2.point : rhit.point + reflectDirection * 50.0f);
				if (hit2.collider != null)
				{
					Debug.Log("2nd Hit :" + hit2.collider.name);
					Debug.DrawRay(rhit.point,reflectDirection*50.0f,Color.green);
				}
			}
			else
			{
				LineRend.SetVertexCount(2);
				LineRend.SetPosition(1, rhit.point);
			}
		}
		
	}
	void SetLineRend()
	{
		LineRend.SetVertexCount(2);
		// Vertex 0 stays fixed at (0, -4.5), not at Origin's position.
		LineRend.SetPosition(0,new Vector2(0,-4.5f));
	}
}
