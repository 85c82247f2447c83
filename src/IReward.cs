/*
 * Empty MonoBehaviour with an explicit constructor and empty Start and Update.
 */
using UnityEngine;

public class IReward : MonoBehaviour
{
	public IReward ()
	{
	}

	void Start()
	{

	}

	void Update()
	{
	}
}
