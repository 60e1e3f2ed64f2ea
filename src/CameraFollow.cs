/*
 * Moves the camera smoothly toward the player's x position, leading by dirOffset in the direction
 * the sprite faces, while keeping its own y and z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform player { get; set; }
    Vector3 offset = Vector3.zero;
    public float dirOffset = 2;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // player is assigned from outside; while it is null the camera stays put.
        if (player)
        {
            if (!player.GetComponentInChildren<SpriteRenderer>().flipX)
            {
                offset.x = dirOffset;
            }
            else
            {
                offset.x = -dirOffset;
            }
            Vector3 pos = player.position;
            pos.y = transform.position.y;
            pos.z = transform.position.z;
            // Lerp factor 3 * deltaTime closes a share of the gap each frame, about 5 percent at
            // 60 fps, so the camera eases in.
            transform.position = Vector3.Lerp(transform.position, pos + offset, 3 * Time.deltaTime);
        }
    }
}
