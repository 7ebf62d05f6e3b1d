/*
 * Orbits the gameplay camera around target at a fixed distance. Start takes the current angles and
 * registers Drag and EndDrag on the first EventTrigger in the scene to set or clear isDrag. While
 * dragging, mouse movement changes yaw x and pitch y, and pitch is held to yMinLimit to yMaxLimit.
 * Each frame, dragging or not, the camera eases toward that pose. target must be set and an
 * EventTrigger must exist when Start runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOrbitScriptGamePlay : MonoBehaviour
{
    public Transform target;

    public bool isDrag = false;
    public Quaternion rotation;
    public Vector3 position;

    /// <summary>
    /// Distance from target along the camera's backward direction.
    /// </summary>
    public float distance = 10.0f;

    /// <summary>
    /// Easing rate: at 30 fps, 15 × 1/30 = 0.5, so each frame covers half of the remaining gap.
    /// </summary>
    public float lerpSpeed = 15f;

    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    private float x = 0.0f;
    private float y = 0.0f;
    private Camera cam;
    private Event mouseEvent;


    void Start()
    {

        // Starts from the camera's current angles so it does not jump on the first frame; a pitch
        // read as over 180 degrees is an upward tilt, taken as negative for the clamp.
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x > 180f ? angles.x - 360f : angles.x;

        HandleDragEvent();

        cam = GetComponent<Camera>();

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        Time.timeScale = 1;
    }

    void Update()
    {
        if (isDrag)
        {
            // The 0.02 factor scales the axis: a Mouse Y reading of 1 changes pitch by 120 × 0.02
            // = 2.4 degrees.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            // Subtracted, so moving the pointer up lowers the pitch and the view tilts up.
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            rotation = Quaternion.Euler(y, x, 0);
            // The camera sits distance units behind target along the rotation; with yaw 90, pitch
            // 0 and distance 10 it lands at target + (-10, 0, 0).
            position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            // Lerp clamps its factor at 1, so when a frame takes longer than 1/15 s the camera
            // jumps straight to the pose.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, lerpSpeed * Time.deltaTime);
            transform.position = Vector3.Lerp(this.gameObject.transform.position, position, lerpSpeed * Time.deltaTime);
        }
        else
        {
            // Without drag the pose is still rebuilt from the stored angles, so the camera keeps
            // tracking a moving target.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            rotation = Quaternion.Euler(y, x, 0);
            position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, lerpSpeed * Time.deltaTime);
            transform.position = Vector3.Lerp(this.gameObject.transform.position, position, lerpSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Adds or subtracts 360 once before clamping: 400 becomes 40, which is inside -20 to 80 and is
    /// returned as 40.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }


    public void HandleDragEvent()
    {
        // Uses the first EventTrigger found in the scene; if there is none, eventTrigger is null
        // and the Add calls throw.
        EventTrigger eventTrigger = FindObjectOfType<EventTrigger>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.Entry entryEnd = new EventTrigger.Entry();

        entry.eventID = EventTriggerType.Drag;
        entryEnd.eventID = EventTriggerType.EndDrag;

        entry.callback.AddListener((data) => { OnPointerDrag((PointerEventData)data); });
        entryEnd.callback.AddListener((data) => { OnEndDrag((PointerEventData)data); });

        // Added alongside any existing entries rather than replacing them.
        eventTrigger.triggers.Add(entry);
        eventTrigger.triggers.Add(entryEnd);
    }

    public void OnPointerDrag(PointerEventData eventData)
    {
        Debug.Log("Drag");
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }

}
