using UnityEngine;

/// <summary>
/// Keeps the camera at the offset from the player it had when the scene started.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after the player has moved this frame, so the camera follows without
        // lagging.
        transform.position = player.transform.position + offset;
    }
}
