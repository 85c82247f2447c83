/*
 * Keeps one render component per type, keyed by a hash from Typeof, and drives them. Each is begun
 * when added, updated every fixed tick and ended on OnEnd; when the scene goes back, each is ended
 * and then dropped.
 */
using UnityEngine;
using TORROVEL;
using System.Collections.Generic;
using System.Xml.Serialization;

public class GameRenderManager : Game.IManager<GameRenderManager>
{
    private Dictionary<int, GameRenderIElement> m_elements = new Dictionary<int, GameRenderIElement>();

    public override void OnBegin()
    {
    }
    public override void OnFixedUpdate()
    {
        foreach (GameRenderIElement element in m_elements.Values)
        {
            element.OnUpdate();
        }
    }
    public override void OnEnd()
    {
        foreach (GameRenderIElement element in m_elements.Values)
        {
            element.OnEnd();
        }
    }

    public override void OnPrevScene()
    {
        foreach (GameRenderIElement element in m_elements.Values)
        {
            element.OnEnd();
        }
        m_elements.Clear();
    }
    public override void OnNextScene()
    {

    }
    public Type Add<Type>(GameObject target) where Type : GameRenderIElement
    {
        int key = Typeof.GetHashCode<GameRenderIElement, Type>();
        // The target must carry a component of this type, or OnBegin fails on null; Dictionary.Add
        // throws if this type is already registered.
        Type element = target.GetComponent<Type>();
        element.OnBegin();
        m_elements.Add(key, element);
        return element;
    }

    public Type Get<Type>() where Type : GameRenderIElement
    {
        int key = Typeof.GetHashCode<GameRenderIElement, Type>();
        // Returns null when this type was never added or was cleared by OnPrevScene.
        if (m_elements.ContainsKey(key))
            return m_elements[key] as Type;
        return null;
    }
}
