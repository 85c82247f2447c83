/*
 * Component holding the label that shows one number.
 */
using Game.GUI;
using UnityEngine;

namespace Game.Battle
{
	public class GUINumberObject : MonoBehaviour
	{
		public UILabel EXT_Number;
	}
}
