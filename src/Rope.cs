/*
 * Stretches a two-point LineRenderer between transforms a and b, updating in LateUpdate so it
 * follows positions moved during Update.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Rope : MonoBehaviour
{
	[SerializeField]
	private Transform a;

	[SerializeField]
	private Transform b;

	private LineRenderer lr;

	private void Start()
	{
		lr = GetComponent<LineRenderer>();
		lr.positionCount = 2;
	}

	private void LateUpdate()
	{
		lr.SetPosition(0, a.transform.position);
		lr.SetPosition(1, b.transform.position);
	}
}
