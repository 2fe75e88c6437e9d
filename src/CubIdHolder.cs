/*
 * Holds a string id and calls OnIdChanged with the new value on every assignment, even when the
 * value is unchanged.
 */
using System;
using UnityEngine;

public class CubIdHolder : MonoBehaviour
{
    string _id;

    public Action<String> OnIdChanged;

    public String Id
    {
        get
        {
            return _id;
        }

        set
        {
            _id = value;

            if(OnIdChanged != null)
            {
                OnIdChanged(value);
            }
        }
    }
}
