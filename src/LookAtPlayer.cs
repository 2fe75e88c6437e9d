/*
 * Keeps the object's forward axis parallel to the player camera's, reversed when neg is set.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    public bool neg;

    private GameObject playerCamera;
    
    void Start()
    {
        playerCamera = GameObject.FindGameObjectWithTag("PlayerCamera"); 
    }

    void Update()
    {
            if (playerCamera != null)
            {
                transform.forward = (neg?-1:1)*playerCamera.transform.forward;
            }
            else
            {
                Debug.Log("[LookAtPlayer]: camera null");
                playerCamera = GameObject.FindGameObjectWithTag("PlayerCamera");
            }


    }
}
