using UnityEngine;

public class ObjectId : MonoBehaviour 
{
    /// <summary>
    /// A new random GUID is assigned whenever an instance is created, so each copy gets its own id.
    /// </summary>
    public string Id = System.Guid.NewGuid().ToString();
}
