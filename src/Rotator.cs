/*
 * Spins the object about its y axis at speed degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	[SerializeField]
	float speed;
	
	void Update()
	{
		Vector3 rotation = transform.rotation.eulerAngles;
		rotation.y += speed * Time.deltaTime;
		transform.rotation = Quaternion.Euler(rotation);
	}
}
