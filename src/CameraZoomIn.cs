using System.Collections;
using UnityEngine;

/// <summary>
/// On a goal the camera zooms in on the ball and back out, in 2 * zoomTime of game time.
/// </summary>
public class CameraZoomIn : MonoBehaviour
{
    public float zoomedSize = 2f;
    public float zoomTime = 0.4f;

    private Camera cam;
    private Vector3 startPosition;
    private float startSize;

    void Awake()
    {
        cam = GetComponent<Camera>();
        startPosition = transform.position;
        startSize = cam.orthographicSize;
    }

    public void StartZoomIn(Vector3 target)
    {
        target.z = startPosition.z;
        StartCoroutine(Zoom(target));
    }

    IEnumerator Zoom(Vector3 target)
    {
        // t runs from 0 to 2 * zoomTime; the zoom is full at zoomTime and gone again at the end.
        for (float t = 0; t < 2 * zoomTime; t += Time.deltaTime)
        {
            float k = 1 - Mathf.Abs(t / zoomTime - 1);
            transform.position = Vector3.Lerp(startPosition, target, k);
            cam.orthographicSize = Mathf.Lerp(startSize, zoomedSize, k);
            yield return null;
        }
        transform.position = startPosition;
        cam.orthographicSize = startSize;
    }
}
