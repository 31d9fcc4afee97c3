using UnityEngine;

public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// Points the main camera's vehicle camera at the vehicle tagged Player.
    /// </summary>
    public void SetCamera()
    {
        Camera.main.GetComponent<EVP.VehicleCameraController>().target = GameObject.FindGameObjectWithTag("Player").transform;
    }
}
