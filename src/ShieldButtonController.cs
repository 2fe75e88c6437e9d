using UnityEngine;

/// <summary>
/// Empty component; it carries no behaviour.
/// </summary>
public class ShieldButtonController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
