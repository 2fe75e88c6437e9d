/*
 * Exposes an IsAuto flag and three GameObject lists grouped by scene context; Start does nothing.
 */
using UnityEngine;

public class PluginsController : MonoBehaviour
{
    public bool IsAuto;
    public GameObject[]              InHome;
    public GameObject[]              InGame;
    public GameObject[]              NotInWinterfell;

    void Start()
    {
    }
}
