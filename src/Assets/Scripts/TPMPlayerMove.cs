/*
 * Moves a CharacterController relative to the camera's facing, in the horizontal plane only. While
 * moving, it turns the player toward the camera's heading. Cam must carry a TPMCameraMove, whose
 * sensivity value it reads.
 */
using UnityEngine;

public class TPMPlayerMove : MonoBehaviour
{
    private CharacterController Controller;
    public float Speed;
    public Transform Cam;
    // Start is called before the first frame update
    void Start()
    {
        // Update relies on this lookup having run first.
        Controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontalMove = Input.GetAxis("Horizontal") * Speed * Time.deltaTime;
        float verticalMove = Input.GetAxis("Vertical") * Speed * Time.deltaTime;

        Vector3 camD = Cam.right * horizontalMove + Cam.forward * verticalMove;
        // Zeroing y keeps movement flat even when the camera pitches up or down.
        camD.y = 0;

        Controller.Move(camD);

        // The player turns only while moving, so standing still lets the camera orbit freely.
        if(camD.magnitude != 0)
        {
            transform.Rotate(Vector3.up * Input.GetAxis("Mouse X") * Cam.GetComponent<TPMCameraMove>().sensivity * Time.deltaTime);

            Quaternion camRotation = Cam.rotation;
            // Clearing the x and z quaternion components leaves mostly the yaw. Lerping 10% per
            // frame then eases the body toward the camera's heading.
            camRotation.x = 0;
            camRotation.z = 0;

            transform.rotation = Quaternion.Lerp(transform.rotation, camRotation, 0.1f);
        }
    }
}
