/*
 * Finds the shortest route between two map points within a step limit. FindPath grows a tree of
 * PointPath nodes breadth first from the start, following each MapPoint's NextIndices.
 * findPathNext adds one layer of children and reports any that reach the target. Every path that
 * reaches the target is then walked back through Prev and measured by world distance, and the
 * shortest one wins.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;
using SampleClassLibrary;
using Game.Table;

namespace Game.Lobby
{
	public class MapPath
	{
		public class PointPath
		{
			public int								Index					= 0;
			public PointPath						Prev					= null;
			public List<PointPath>					Next					= new List<PointPath>();
		}

		public struct PathResult
		{
			public Vector2 Position;
			public int Index;
		}
		
		public MapPath()
		{
		}
		
		/// <summary>
		/// Returns null if the end is not reached within range steps. The result runs from the end
		/// point back to the start point. For example, with start A, A linking to B, and B linking
		/// to end D, range 2 gives [D, B, A].
		/// </summary>
		public List<PathResult> FindPath(Game.User.Information information, MapPoint start, MapPoint end, int range)
		{
			int step						= 0;
			PointPath parent				= new PointPath();
			parent.Index					= start.Index;
			
			List<PointPath> list			= new List<PointPath>();
			list.Add(parent);
			
			List<PointPath> fullPath		= new List<PointPath>();
			// Each pass expands every node of the current layer, so range is the largest number of
			// links a path may have.
			for(; step<range; ++step)
			{
				List<PointPath> nextList	= new List<PointPath>();
				foreach(PointPath point in list)
				{
					MapPoint data			= Manager.Get<MapPoint>(point.Index);
					PointPath subResult		= findPathNext(information, point, data, end.Index, point.Next, nextList);
					if(subResult != null)	fullPath.Add(subResult);
				}
				list						= nextList;
			}

			if(fullPath.Count <= 0)
				return null;

			float totalDistance				= float.MaxValue;
			List<PathResult> result			= null;
			foreach(PointPath subResult in fullPath)
			{
				List<PathResult> path		= new List<PathResult>();
				float distance				= 0;

				PointPath current			= subResult;
				// On the first pass current and prev are the same node, which adds zero distance.
				// Each later pass adds the gap between a node and its predecessor.
				for(PointPath prev = subResult; prev != null; prev = prev.Prev)
				{
					MapPointPosition ppp	= Manager.Get<MapPointPosition>(current.Index);
					MapPointPosition pppp	= Manager.Get<MapPointPosition>(prev.Index);

					distance				+= Vector2.Distance(ppp.WorldPosition, pppp.WorldPosition);

					PathResult data;
					data.Index				= prev.Index;
					data.Position			= pppp.WorldPosition;
					path.Add(data);

					current					= prev;
				}

				// Strict less-than keeps the earliest found path when two have equal length.
				if(distance < totalDistance)
				{
					totalDistance			= distance;
					result					= path;
				}
			}

			return result;
		}

		/// <summary>
		/// Child nodes go both into the parent's Next list and into the shared next layer, and a
		/// child equal to the target is returned as soon as it is made.
		/// </summary>
		private PointPath findPathNext(Game.User.Information information, PointPath prev, MapPoint point, int target, List<PointPath> nextPath, List<PointPath> accumulate)
		{
			for(int index=0; index<point.NextIndices.Length; ++index)
			{
				PointPath data				= new PointPath();
				data.Index					= point.NextIndices[index];
				data.Prev					= prev;

				nextPath.Add(data);
				accumulate.Add(data);

				if(data.Index == target)
					return data;
			}
			return null;
		}
	}
}
