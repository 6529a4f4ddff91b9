/*
 * Makes a pupil follow whatever is being dragged. Each frame it takes the drag target from
 * ProjectManager and moves the pupil from the eye centre toward it by at most radius. It then
 * clamps the world X and Y into the set ranges.
 */
using UnityEngine;

public class EyeMovement : MonoBehaviour {

	Transform target;
    public GameObject eye;
    public float radius = 0.15f;

    Vector3 distanceToTarget;
    Vector3 finalPupilPosition;

    public float XminClampValue = .1f;
    public float XmaxClampValue = .5f;
    public float YminClampValue = .1f;
    public float YmaxClampValue = .5f;
    void UpdateDragRef()
    {
        if (ProjectManager.drag != null && ProjectManager.drag.gameObject != null)
        {
            target = ProjectManager.drag.transform;
        }
        // dragAsf is checked second, so it wins when both drag references exist.
        if (ProjectManager.dragAsf != null && ProjectManager.dragAsf.gameObject != null)
        {
            target = ProjectManager.dragAsf.transform;
        }
    }
	// Update is called once per frame
	void Update () {
        UpdateDragRef();
        distanceToTarget = target.position - eye.transform.position;
        // For example, a target 1 unit to the right with radius 0.15 gives an offset of (0.15, 0,
        // 0).
        distanceToTarget = Vector3.ClampMagnitude(distanceToTarget, radius);

        finalPupilPosition = eye.transform.position + distanceToTarget;
        transform.position = finalPupilPosition;

        float clampedX = Mathf.Clamp(transform.position.x, XminClampValue, XmaxClampValue);
        float clampedY = Mathf.Clamp(transform.position.y, YminClampValue, YmaxClampValue);

        // The bounds are world coordinates, so they must match where this eye sits. Assigning a
        // Vector2 also sets z to 0.
        transform.position = new Vector2(clampedX,clampedY);
	}
}
