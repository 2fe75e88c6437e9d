// Stand-in for the GE orbit camera asset (the photo booth's orbital camera): it keeps looking at its target.
using UnityEngine;

public class GE_OrbitCamera : MonoBehaviour
{
	public Transform m_Target;

	void LateUpdate()
	{
		if (m_Target != null) transform.LookAt(m_Target);
	}
}
