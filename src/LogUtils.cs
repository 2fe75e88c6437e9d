/*
 * Writes a message to the Unity console, prefixed with the behaviour's GameObject name, e.g.
 * "['Player'] : 'hello' ".
 */
using UnityEngine;

public class LogUtils
{
    public static void Log(MonoBehaviour o, string msg)
    {
        Debug.Log(string.Format("['{0}'] : '{1}' ", o.name, msg));
    }
}
