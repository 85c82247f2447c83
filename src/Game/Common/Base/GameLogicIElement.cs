/*
 * Gives a screen-logic component a set of GUI elements that it loads, runs and tears down.
 * GetGUIElement gets a prefab object from GUIManager, links its element back to this logic and
 * records both. Unless GUIManager reports the type through IsAddObject, the element also joins the
 * update list and is begun, shown and initialised. Unity's Update then calls OnUpdate on each
 * element in that list. RemoveGUIElement, which OnDestroy also runs, ends those elements and
 * destroys every recorded object. Subclasses supply OnBegin and OnEnd and may override the other
 * hooks.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

abstract public class GameLogicIElement : MonoBehaviour
{
    public UserManager UserManager { get { return Game.IManager<UserManager>.Instance; } }
    public GameRenderManager RenderManager { get { return Game.IManager<GameRenderManager>.Instance; } }
    private LogicState                      m_mylogicState = LogicState.None;
    private List<GameGUIIElement>           m_myguielementList = new List<GameGUIIElement>();
    /// <summary>
    /// Only elements that took the full path through GetGUIElement are held here; these are updated
    /// each frame and ended on removal.
    /// </summary>
    private List<GameGUIIElement>           m_updateelementList = new List<GameGUIIElement>();
    /// <summary>
    /// Prefab objects handed out by GUIManager; RemoveGUIElement destroys them.
    /// </summary>
    private List<GameObject>                m_objectList = new List<GameObject>();

    public virtual LogicState MyLogicState { get { return m_mylogicState; } protected set { m_mylogicState = value; } }
    private bool m_isPopup = false;
    public bool IsPopup { get { return m_isPopup; } protected set { m_isPopup = value; } }
    private bool m_isOverView = false;
    public bool IsOverView { get { return m_isOverView; } protected set { m_isOverView = value; } }
    private bool m_isDefault = false;
    public bool IsDefault { get { return m_isDefault; } protected set { m_isDefault = value; } }


    public virtual void OnFirstBegin()
    {
    }
    public abstract void OnBegin();
    public virtual void OnAfterBegin()
    {
    }
    public abstract void OnEnd();
    public virtual void OnUpdate()
    {
    }
    public virtual void OnDefaultEnd()
    {
        // Reaches every recorded element, including ones that never joined the update list.
        foreach (GameGUIIElement element in m_myguielementList)
        {
            element.OnDefaultEnd();
        }
    }
    public virtual bool CheckCondition()
    {
        // The base answer is true; subclasses override this to add a precondition.
        return true;
    }

    void Update()
    {
        foreach (GameGUIIElement element in m_updateelementList)
        {
            element.OnUpdate();
        }
    }
    public GameGUIIElement MyGUIElement
    {
        // Returns the first recorded element, which is either the one inserted at index 0 or the
        // earliest one appended; returns null when there are none.
        get
        {  if (m_myguielementList.Count <= 0)
               return null;
            return m_myguielementList[0];
        }
    }
    /// <summary>
    /// An index of -1 appends; any other value goes to List.Insert, which throws if it is greater
    /// than the current count.
    /// </summary>
    protected T GetGUIElement<T>(int index = -1,string prefabsname = "") where T : GameGUIIElement
    {
        GameObject gameObject = Game.IManager<GUIManager>.Instance.GetGUIPrefabs<T>(prefabsname);
        if(gameObject == null)
        {
            Debug.LogError("not found element : " + prefabsname);
            return null;
        }
        T element = gameObject.GetComponent<T>();
        if (element == null)
        {
            Debug.LogError("not found element : " + prefabsname);
            return null;
        }
        element.MyLoic = this;
        // The duplicate checks keep a repeat call for the same prefab from recording it twice.
        if (m_objectList.Contains(gameObject) == false)
        {
            if (index == -1)
            {
                m_objectList.Add(gameObject);
            }
            else
            {
                m_objectList.Insert(index, gameObject);
            }
        }
        if (m_myguielementList.Contains(element) == false)
        {
            if (index == -1)
            {
                m_myguielementList.Add(element);
            }
            else
            {
                m_myguielementList.Insert(index, element);
            }
        }
        // For these types the element is recorded but gets no OnBegin, Show or InitObject call
        // here, and this class neither updates nor ends it.
        if (Game.IManager<GUIManager>.Instance.IsAddObject<T>())
        {
            return element;
        }
        if (m_updateelementList.Contains(element) == false)
        {
            m_updateelementList.Add(element);
        }
        element.OnBegin();
        element.Show();
        Game.IManager<GUIManager>.Instance.InitObject(gameObject, element);
       
        return element;
    }
    
    void OnDestroy()
    {
        RemoveGUIElement();
    }
   
    public void RemoveElement()
    {
        RemoveGUIElement();
    }
    protected void RemoveGUIElement()
    {
        // Each element is ended before the lists are cleared, so it can first drop its packet
        // handlers.
        foreach (GameGUIIElement element in m_updateelementList)
        {
            element.AllRemovePacketReceiveEvent();
            element.OnEnd();
        }
        m_updateelementList.Clear();
        m_myguielementList.Clear();
        foreach (GameObject gameObject in m_objectList)
        {
            // Skips objects Unity has already destroyed elsewhere, which compare equal to null.
            if (gameObject == null)
            {
                continue;
            }
            UnityEngine.GameObject.Destroy(gameObject);
        }
        m_objectList.Clear();
    }
    protected GameObject GetGUIObject(int index = 0)
    {
        // Throws ArgumentOutOfRangeException when no object sits at that index; index 0 is the
        // first recorded object.
        return m_objectList[index];
    }
}
