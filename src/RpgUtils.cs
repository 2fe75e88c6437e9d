/*
 * Static helpers for combat feedback and checks. Two helpers spawn a label prefab half a collider
 * height above an object's pivot. The damage variants build text such as "Crit! -25". The
 * remaining helpers measure distance to the player singleton, test identity with it, and judge
 * whether one object can hit another by distance and facing angle.
 */
using UnityEngine;
using TMPro;

public class RpgUtils {
    /// <summary>
    /// Sets the text on the prefab's root TextMeshPro and forces a mesh update, so the new text is
    /// rendered immediately.
    /// </summary>
    public static void SpawnDamageLabelTMPro(GameObject o, GameObject prefab, int damage, bool crit = false) {
        string text = string.Empty;
        if (crit) {
            text += "Crit! ";
        }
        // Damage is prefixed with a minus sign. For example, damage 25 with crit gives "Crit! -25"
        // and without crit gives "-25".
        text += "-" + damage;
        GameObject instance = SpawnTMProLabelOverObject(o, prefab);
        TextMeshPro tmPro = instance.GetComponent<TextMeshPro>();
        tmPro.text = text;
        tmPro.ForceMeshUpdate();
    }

    public static void SpawnDamageLabel(GameObject o, GameObject prefab, int damage, bool crit = false) {
        string text = string.Empty;
        if (crit) {
            text += "Crit! ";
        }
        text += "-" + damage;
        SpawnLabelOverObject(o, prefab, text);
    }

    /// <summary>
    /// The object must have a Collider, and the prefab must have a TextMesh in its children. For
    /// example, a collider 2 units tall places the label 1 unit above the pivot.
    /// </summary>
    public static void SpawnLabelOverObject(GameObject o, GameObject prefab, string textVal) {
        Collider collider = o.GetComponent<Collider>();
        var halfHeight = collider.bounds.size.y / 2;
        var pos = o.transform.position;
        pos.y += halfHeight;
        GameObject instance = GameObject.Instantiate(prefab);
        instance.transform.position = pos;
        TextMesh tm = instance.GetComponentInChildren<TextMesh>();
        tm.text = textVal;
    }

    public static GameObject SpawnTMProLabelOverObject(GameObject o, GameObject prefab) {
        Collider collider = o.GetComponent<Collider>();
        var halfHeight = collider.bounds.size.y / 2;
        var pos = o.transform.position;
        pos.y += halfHeight;
        GameObject instance = GameObject.Instantiate(prefab);
        instance.transform.position = pos;
        // Aligns the label's forward with the player camera's forward, so the text faces the
        // viewer.
        instance.transform.forward = GameController.Instance.PlayerCamera.transform.forward;
        return instance;
    }

    public static float DistanceToPlayer(GameObject o) {
        return Vector3.Distance(o.transform.position, RpgPlayerController.Instance.transform.position);
    }

    public static bool IsPlayer(GameObject o) {
        return RpgPlayerController.Instance.gameObject == o;
    }

    /// <summary>
    /// Vector3.Angle returns an unsigned angle from 0 to 180, so hitAngle is a half-cone. For
    /// example, with hitDistance 2 and hitAngle 45, a target 1.5 away at 30 degrees gives CanAttack
    /// true.
    /// </summary>
    public static CombatData GetCombatData(GameObject main, GameObject nearest, float hitDistance, float hitAngle) {
        CombatData cd = new CombatData();

        var dist = Vector3.Distance(main.transform.position, nearest.transform.position);
        var angle = Vector3.Angle(main.transform.forward, nearest.transform.position - main.transform.position);

        cd.Distance = dist;
        cd.Angle = angle;
        cd.CanAttack = dist <= hitDistance && angle <= hitAngle;

        return cd;
    }
}
