/*
 * Serializable mapping from a character grade to its item and background names.
 */
using System;

namespace Gravity.ShootArrow
{
	[Serializable]
	public class CharacterGradeItemData
	{
		public CharacterGrade Grade;
		public string ItemName;
		public string ItemBgName;
	}
}
