using UnityEngine;

public class ObjectId : MonoBehaviour 
{
    /// <summary>
    /// A new component gets a random GUID, which is then saved with the object, so copies of a
    /// placed object or prefab keep its id and share the progress saved under it.
    /// </summary>
    public string Id = System.Guid.NewGuid().ToString();
}
