/*
 * Starts IProcess coroutines through TopManager.StartCoroutine and returns the same instance, so
 * callers keep a handle to it. Its scene and update hooks do nothing.
 */
using Share.Const;
using System;
using Share.Network;
using Game;
using Game.Character;

namespace Game.Thread
{
    //--------------------------------------------------------------------------
    public class Manager : IManager<Manager>
    {
        public override void OnBegin()
        {
        }

        public override void OnFixedUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        public override void OnPrevScene()
        {

        }

        public override void OnNextScene()
        {

        }

        //--------------------------------------------------------------------------
        public Type CreateThread<Type>() where Type : IProcess, new()
        {
            // Type is the generic parameter here, not System.Type. The process is built with its
            // parameterless constructor and passed to the overload below, so both paths start it
            // the same way.
            Type t = new Type();
            return CreateThread(t);
        }

        //--------------------------------------------------------------------------
        public Type CreateThread<Type>(Type val) where Type : IProcess
        {
            TopManager.StartCoroutine(val.Process());
            return val;
        }
    }
}
