/*
 * ScriptableObject asset, loaded from Resources by QuestController, holding the ordered quest list
 * and name lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestData : ScriptableObject
{
	public List <string> questItemNames = new List<string> ();

	[HideInInspector] public List <string> npcNames = new List<string> ();

	public List <Quest> quests = new List <Quest> ();
}
