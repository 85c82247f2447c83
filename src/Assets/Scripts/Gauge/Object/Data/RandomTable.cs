using UnityEngine;
using System.Collections.Generic;

public class RandomTable<T> : List<T> {
	private int m_totalCount;

	private List<int> m_listRandomValueTable = new List<int>();

	public RandomTable()
	{
		m_totalCount = 0;
	}

	// -----------------------------------------------------
	// ゲッター
	// -----------------------------------------------------
	public int TotalCount{
		get{ return m_totalCount; }
	}


	/// <summary>
	/// リスト追加を行う
	/// </summary>
	/// <param name="add">追加する対象</param>
	/// <param name="randomValue">
	/// 対象をつかれる確率を指定する値。
	/// この値が大きければ大きいほど、対象が選ばれる確率が増えます
	/// </param>
	public void AddList( T add, int randomValue)
	{
		base.Add(add);

		m_listRandomValueTable.Add(randomValue);

		m_totalCount += randomValue;
		
	}

	/// <summary>
	/// Gets the random.
	/// </summary>
	/// <returns>The random.</returns>
	public T GetRandom()
	{
		int randomValue = Random.Range(0, m_totalCount);
		
		return GetRandom(randomValue);
	}
	/// <summary>
	/// Gets the random.
	/// </summary>
	/// <returns>The random.</returns>
	/// <param name="Value">Value.</param>
	public T GetRandom(int Value)
	{
		for ( int i = 0; i < m_listRandomValueTable.Count; ++i) {

			if (Value < m_listRandomValueTable[i]) {
				return this [i];
			}
			
			Value -=  m_listRandomValueTable[i];
		}


		return this [0];
	}


}
