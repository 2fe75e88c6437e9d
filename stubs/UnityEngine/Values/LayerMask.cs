// Stand-in for UnityEngine.LayerMask (ground masks of the photo booth and wave spawner, the animal/cub collision layers), with a small fixed layer table.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Unity's built-in layers plus the game's own (Ground 8, Player 9, Animals 10, Cubs 11).
		static readonly string[] Names = new string[32];
		static LayerMask()
		{
			Names[0] = "Default"; Names[1] = "TransparentFX"; Names[2] = "Ignore Raycast"; Names[4] = "Water"; Names[5] = "UI";
			Names[8] = "Ground"; Names[9] = "Player"; Names[10] = "Animals"; Names[11] = "Cubs";
		}

		int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName); }
		public override string ToString() { return m_Mask.ToString(); }
	}
}
