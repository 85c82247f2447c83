/*
 * Serializable inspector settings for one damage-number style: a top color, a bottom color and a
 * scale curve.
 */
using System;
using UnityEngine;

namespace Game.Battle
{
	[Serializable]
	public class DamageProperty
	{
		public Color TopColor;

		public Color BottomColor;

		public AnimationCurve ScaleCurve;
	}
}
