/*
 * Defines the callbacks a network progress handler implements: start, timeout with the failed
 * packet and its request group, error, and end.
 */
using UnityEngine;
using System;

namespace Game.Network
{
	public abstract class IHttpProgress
	{
		public abstract void OnStart();			// 동기화 시작
		public abstract void OnTimeOut(Share.Packet.ICtoSPacket packet, string err, Func<string,string> ErrAction, NetworkRequestGroup ReqGroup, bool bTimeOut);	// TimeOut
		public abstract void OnError(string message);			// 에러
		public abstract void OnEnd();			// 동기화 종료
	};
};
