/*
 * Bobs the first child of this object up and down around its starting local height and spins it
 * while it moves. Awake caches the child, Start sets the two turning heights from the child's
 * position, and Update moves it toward one of them at speedVertical units per second, reversing at
 * each end.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour {

	public float speedVertical = 1;
	public float distanceVertical = 10;
	/// <summary>
	/// False at start, so the first leg moves down.
	/// </summary>
	bool verticalDirection;
	float targetUpPosition;
	float targetDownPosition;
	Transform m_transformTaget;

	public Vector3 deltaRotate;

	void Awake()
	{
		m_transformTaget = transform.GetChild (0);

	}

	void Start()
	{
		Vector3 startMoveVertical = m_transformTaget.localPosition;
		// E.g. start y 2 with distance 10 gives limits 12 and -8; at speed 1 each full leg takes
		// 20 seconds.
		targetUpPosition = (startMoveVertical.y + distanceVertical);
		targetDownPosition = (startMoveVertical.y - distanceVertical);
	}

	void Update () {
		

			if (verticalDirection == true) {
				Vector3 curPosIndicator = m_transformTaget.localPosition;
				curPosIndicator.y = Mathf.MoveTowards (curPosIndicator.y, targetUpPosition, Time.deltaTime * speedVertical);
				m_transformTaget.localPosition = curPosIndicator;
				if (curPosIndicator.y >= targetUpPosition)
					verticalDirection = false;
				m_transformTaget.Rotate (deltaRotate * Time.deltaTime);
			} else {
				Vector3 curPosIndicator = m_transformTaget.localPosition;
				curPosIndicator.y = Mathf.MoveTowards (curPosIndicator.y, targetDownPosition, Time.deltaTime * speedVertical);
				m_transformTaget.localPosition = curPosIndicator;
				if (curPosIndicator.y <= targetDownPosition)
					verticalDirection = true;
				m_transformTaget.Rotate (-deltaRotate * Time.deltaTime);
			}
		}
}
