/*
 * Keeps a registry of game logic components on the manager's object and a stack of active logics
 * whose last entry is the current one. Add, Get and Get2 find or create a component and register
 * it, Get2 under both its logic state and its type hash, so loops over the registry use Distinct
 * to reach each element once. PushGameLogic and PopGameLogic reshape the stack by popup, overview
 * and default flags, end logics that leave, start the one that becomes current and, in the lobby,
 * report its state to LogicMainLobby.
 */
using UnityEngine;
using TORROVEL;
using System.Collections.Generic;
using System.Linq;
using Game;

public class LogicManager : Game.IManager<LogicManager>
{
    public UserManager      UserManager { get { return Game.IManager<UserManager>.Instance; } }
    public GameRenderManager RenderManager { get { return Game.IManager<GameRenderManager>.Instance; } }

    /// <summary>
    /// Keys are a type hash from Typeof.GetHashCode or a cast logic state, so one element can sit
    /// under two keys.
    /// </summary>
    private Dictionary<int, GameLogicIElement> m_elements = new Dictionary<int, GameLogicIElement>();
    /// <summary>
    /// Logic stack: Last is the current logic, with popups and overviews stacked over the logic
    /// below.
    /// </summary>
    private LinkedList<GameLogicIElement> m_logicList = new LinkedList<GameLogicIElement>() ;
  

    public override void OnBegin()
    {
        
    }
    public override void OnFixedUpdate()
    {
        // Distinct keeps an element registered under two keys from updating twice per step.
        foreach (GameLogicIElement element in m_elements.Values.Distinct())
        {
            element.OnUpdate();
        }
    }
    public override void OnEnd()
    {
        foreach (GameLogicIElement element in m_elements.Values.Distinct())
        {
            element.OnEnd();
        }
    }

    public override void OnPrevScene()
    {
    }

    public void RemoveAllElements()
    {
        this.OnEnd();
        foreach (GameLogicIElement element in m_elements.Values.Distinct())
        {
            element.RemoveElement();
            Object.DestroyImmediate(element);   // 새 씬은 새 상태로 시작한다
        }
        m_elements.Clear();
        m_logicList.Clear();
    }
    
    public override void OnNextScene()
    {

    }

    /// <summary>
    /// Returns the registered element if its type key exists; otherwise reuses or adds the
    /// component, registers it under its type key only and calls OnBegin, without pushing it onto
    /// the stack.
    /// </summary>
    public T Add<T>() where T : GameLogicIElement, new()
    {
        int key = Typeof.GetHashCode<GameLogicIElement, T>();
        if (m_elements.ContainsKey(key))
            return m_elements[key] as T;
        T element = this.MyObject.GetComponent<T>();
        if (element == null)
        {
            element = this.MyObject.AddComponent<T>();
        }
     
        m_elements.Add(key, element);
   
        element.OnBegin();
        return element;
    }

    public bool IsElement<Type>() where Type : GameLogicIElement
    {
        int key = Typeof.GetHashCode<GameLogicIElement, Type>();
        return m_elements.ContainsKey(key);
    }
    public Type Get<Type>() where Type : GameLogicIElement, new()
    {
        int key = Typeof.GetHashCode<GameLogicIElement, Type>();
        if (m_elements.ContainsKey(key) == false)
        {
            return this.Add<Type>();
        }
        return m_elements[key] as Type;
    }
    /// <summary>
    /// Unlike Add, never calls OnBegin; a new component gets both its state key and its type key,
    /// an existing one only its state key if absent.
    /// </summary>
    public T Get2<T>() where T : GameLogicIElement{
        T element = MyObject.GetComponent<T>();
        if(element == null){
            element = MyObject.AddComponent<T>();
            m_elements.Add((int)element.MyLogicState, element);
            
            int key = Typeof.GetHashCode<GameLogicIElement, T>();
            if (m_elements.ContainsKey(key) == false)
            {
                m_elements.Add(key,element);
            }
            
        }else{
		    if(m_elements.ContainsKey((int)element.MyLogicState) == false){
		    	m_elements.Add((int)element.MyLogicState, element);
		    }
        }
        return element;
    }
    public T PushGameLogic<T>( bool checkconditon = true) where T : GameLogicIElement
    {
        T logic = this.Get2<T>();
        return PushGameLogic<T>( logic,checkconditon);

     }
    public T PushGameLogic<T>(T logic,bool checkconditon = true) where T : GameLogicIElement
    {
        // Pushing the logic already on top skips the condition check and every lifecycle call.
        if (m_logicList.Count > 0 && m_logicList.Last.Value.MyLogicState == logic.MyLogicState)
        {
            return logic;
        }
        if(checkconditon && logic.CheckCondition() == false)
        {
            // A failed condition leaves the stack untouched.
            return null as T;
        }

        // Popups over the current logic are ended and discarded first.
        while (m_logicList.Count > 0 && m_logicList.Last.Value.IsPopup == true)
        {
            m_logicList.Last.Value.OnEnd();
            m_logicList.RemoveLast();
        }

        if (logic.IsOverView && m_logicList.Count > 0 && m_logicList.Last.Value.IsOverView)
        {
            // An overview over another overview ends it but leaves it in the list.
            m_logicList.Last.Value.OnEnd();
        }

        T element = m_logicList.FirstOrDefault(x => x.MyLogicState == logic.MyLogicState) as T;
        if(element != null)
        {
            // Example: with [A, B, C] and B pushed, C is ended and removed, leaving B on top
            // without appending it again.
            while (m_logicList.Count > 0 && m_logicList.Last.Value.MyLogicState != logic.MyLogicState)
            {
                m_logicList.Last.Value.OnEnd();
                m_logicList.RemoveLast();
            }
        }
        else if (logic.IsPopup == false && logic.IsOverView == false && m_logicList.Count > 0 && m_logicList.Last.Value.IsDefault == false)
        {
            // A non-overview stays in the list after OnEnd, while an overview is removed and the
            // logic under it gets OnDefaultEnd.
            m_logicList.Last.Value.OnEnd();
            if (m_logicList.Last.Value.IsOverView)
            {
                m_logicList.RemoveLast();
                if (m_logicList.Count > 0)
                    m_logicList.Last.Value.OnDefaultEnd();
            }

        }
        else if(m_logicList.Count > 0 && logic.IsPopup == false)
        {
            // Reached when the top is default or the new logic is an overview: the top only gets
            // OnDefaultEnd.
            m_logicList.Last.Value.OnDefaultEnd();
        }

        if (element == null)
        {
            m_logicList.AddLast(logic);
        }

        // All three begin calls run even when an existing entry was brought back to the top.
        logic.OnFirstBegin();
        logic.OnBegin();
        logic.OnAfterBegin();

        if(Game.SceneBase.IsInLobby)
        {
            Game.Lobby.LogicMainLobby mainlogic = Game.IManager<LogicManager>.Instance.Get2<Game.Lobby.LogicMainLobby>();
            mainlogic.ShowSceneInfo((int)logic.MyLogicState);
        }

        return logic;
    }
    public void PopGameLogic()
    {
        // A default logic on top is never popped.
        if (m_logicList.Count > 0 && m_logicList.Last.Value.IsDefault)
        {
            return;
        }
        do
        {
            m_logicList.Last.Value.OnEnd();
            m_logicList.RemoveLast();

        } while (m_logicList.Count > 0 && m_logicList.Last.Value.IsPopup);
        
        if (m_logicList.Count <= 0)
        {
            UnityEngine.Debug.LogError("empty game logic");
            return;
        }
        
        if(Game.SceneBase.IsInLobby)
        {
            Game.Lobby.LogicMainLobby mainlogic = Game.IManager<LogicManager>.Instance.Get2<Game.Lobby.LogicMainLobby>();
            mainlogic.ShowSceneInfo((int)m_logicList.Last.Value.MyLogicState);
        }
        // The new top gets only OnBegin, not OnFirstBegin or OnAfterBegin.
        m_logicList.Last.Value.OnBegin();
    }
    
    public GameLogicIElement GetCurrentLogic()
    {
        if (m_logicList.Count <= 0)
        {
            return null;
        }
        return m_logicList.Last.Value;
    }
    public GameGUIIElement GetCurrentGUI()
    {
        if (m_logicList.Count <= 0)
        {
            return null;
        }
        return m_logicList.Last.Value.MyGUIElement;
    }
}
