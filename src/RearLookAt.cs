/*
 * Each frame, turns this object along the local vector from the target to itself, shifted by
 * position.
 */
using UnityEngine;

public class RearLookAt : MonoBehaviour
{
    public Transform target;
	public Vector3 position;  // to get position

    void Update()
	{
        Vector3 relativePos = (transform.localPosition-target.localPosition) + position;
		Quaternion rotation = Quaternion.LookRotation(relativePos);
		transform.localRotation = rotation;
    }
}
