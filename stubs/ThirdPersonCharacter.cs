// Stand-in for the game's copy of Unity's Standard Assets third-person character, which is not
// part of these files: it only keeps the flag that SetIsStandable sets.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		bool isStandable;

		public void SetIsStandable(bool value) { isStandable = value; }
	}
}
