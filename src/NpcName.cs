/*
 * Serializable wrapper for an NPC name string matched by NpcController.
 */
using System;

[Serializable]
public class NpcName
{
    public string name;
}
