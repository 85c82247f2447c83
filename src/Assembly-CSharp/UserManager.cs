/*
 * Registers one content object per type, keyed by the type's hash code, and forwards per-frame
 * updates and pause events to each of them. The typed getters look contents up by that key, so
 * Regist for a type must run before any Get for it.
 */
using System.Collections.Generic;
using UnityEngine;

using Game.User;

public class UserManager : Game.IManager<UserManager>
{
	private Dictionary<int, IContents> m_contents = new Dictionary<int, IContents>();

	#region interface
	override public void OnBegin()
	{}

	override public void OnEnd()
	{}

	override public void OnFixedUpdate()
	{
		foreach( KeyValuePair<int, IContents> kvp in m_contents )
			kvp.Value.OnFixedUpdate();
	}

	override public void OnUpdate()
	{
		foreach( KeyValuePair<int, IContents> kvp in m_contents )
			kvp.Value.OnUpdate();
	}

	override public void OnPrevScene()
	{}

	override public void OnNextScene()
	{}
	
	override public void OnApplicationPause(bool isPuase)
	{
		foreach( KeyValuePair<int, IContents> iter in m_contents )
			iter.Value.OnApplicationPause(isPuase);
	}
	#endregion

	public Contents Get<Contents>() where Contents : IContents
	{
		int hashCode = typeof(Contents).GetHashCode();
		// An unregistered type makes the indexer throw KeyNotFoundException rather than return
		// null.
		return m_contents[ hashCode ] as Contents;
	}

	public Contents Regist<Contents>() where Contents : IContents, new()
	{
		int hashCode = typeof(Contents).GetHashCode();
		Contents c = new Contents();
		// Parent is set before OnRegist so the content can reach this manager while it registers.
		c.Parent = this;
		// Registering the same type twice makes Add throw, so the second instance is never stored
		// and OnRegist is not called on it.
		m_contents.Add( hashCode, c );

		c.OnRegist();
		return c;
	}

	public Information GetInformation()
	{
		return Get<Information>();
	}

	public Achievement GetAchievement()
	{
		return Get<Achievement>();
	}

    public BatchList GetBatchList()
    {
        return Get<BatchList>();
    }

    public ArtifactList GetArtifactList()
    {
        return Get<ArtifactList>();
    }

	public Mail GetMail()
	{
		return Get<Mail>();
	}
	
	public Inventory GetInventory()
	{
		return Get<Inventory>();
	}
	
	public Team GetTeam()
	{
		return Get<Team>();
	}
	
	public CollectInfo GetCollectInfo()
	{
		return Get<CollectInfo>();
	}
	
	public Friend GetFriend()
	{
		return Get<Friend>();
	}
	
	public Cyberworld GetCyberworld()
	{
		return Get<Cyberworld>();
	}
	
	public Evolution GetEvolution()
	{
		return Get<Evolution>();
	}
}
