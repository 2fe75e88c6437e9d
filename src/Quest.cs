/*
 * Serializable description of one quest in the quest data asset: texts, NPC and dialog links,
 * experience and coin rewards, and the items a collect quest needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Quest {
	
	public enum QuestType
	{
		QUEST_COLLECT,
		DIALOG
	}

	/// <summary>
	/// QuestController builds the saved keys for this quest's state and item counts from this id,
	/// so it should be unique and stay unchanged.
	/// </summary>
	public string questId;

	// Npc part
	[HideInInspector] public NpcName talkTarget;
	[HideInInspector] public DialogName talkDialog;

	// Other section
	[Space(10)]
	[Header("Other settings")]
	public string questName;

	public string questDescription;

	public string questActivatedMessage;

	public string questOverMessage;

	[HideInInspector] public NpcName npcName;

	[HideInInspector] public DialogName startDialog;

	[HideInInspector] public DialogName endDialog;
	// Reward section
	[Header ("Reward")]
	[Space (10)]
	public int Experience;
	public int Coins;

	// Quest type 
	[HideInInspector] public QuestType type = QuestType.QUEST_COLLECT;

	/// <summary>
	/// Item collection for a specific quest
	/// </summary>
	[Header ("Items to collect - if quest type is COLLECT")]
	[Space (10)]
	public  List <QuestItems> items = new List <QuestItems> ();
}
