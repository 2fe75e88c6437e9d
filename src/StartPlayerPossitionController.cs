/*
 * Holds an IsAuto flag plus player, home and game transforms.
 */
using UnityEngine;

public class StartPlayerPossitionController : MonoBehaviour
{
    public bool IsAuto;
    public Transform Player;
    public Transform Home; 
    public Transform Game;
}
