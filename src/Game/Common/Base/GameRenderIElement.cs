/*
 * Base for render components that GameRenderManager begins once, updates each fixed tick and ends.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

abstract public class GameRenderIElement : MonoBehaviour
{
    public abstract void OnBegin();
    public abstract void OnUpdate();
    public abstract void OnEnd();
}
