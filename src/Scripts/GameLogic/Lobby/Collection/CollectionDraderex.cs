/*
 * Pairs a draderex index with whether it is collected; the flag starts false.
 */
using UnityEngine;
using SampleClassLibrary;
using Game.Table;
using Game.GUI;

public class CollectionDraderex
{
	public int					DraderexIndex;
	public bool					IsCollection;
	
	public CollectionDraderex(int draderexIndex)
	{
		DraderexIndex						= draderexIndex;
	}
}
