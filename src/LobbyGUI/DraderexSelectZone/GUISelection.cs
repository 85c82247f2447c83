/*
 * Holds inspector references to an Animator and a GameObject, without any behaviour.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUISelection : MonoBehaviour
    {
        public Animator EXT_Animator;
        public GameObject EXT_NewZone;

       
    }
}
