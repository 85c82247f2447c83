/*
 * Defines read-only result contracts: IResult gives error text, a dictionary form, the raw payload
 * and a cancel flag, and each derived interface adds getters specific to its result, such as
 * access tokens, app links, requests, graph data or share posts.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface IAccessTokenRefreshResult : IResult
	{
		AccessToken AccessToken { get; }
	}
	public interface IAppLinkResult : IResult
	{
		string Url { get; }
		string TargetUrl { get; }
		string Ref { get; }
		IDictionary<string, object> Extras { get; }
	}
	public interface IAppRequestResult : IResult
	{
		string RequestID { get; }
		IEnumerable<string> To { get; }
	}
	public interface IGraphResult : IResult
	{
		IList<object> ResultList { get; }
		Texture2D Texture { get; }
	}
	public interface IGroupCreateResult : IResult
	{
		string GroupId { get; }
	}
	/// <summary>
	/// Internal, so only this assembly sees the callback id.
	/// </summary>
	internal interface IInternalResult : IResult
	{
		string CallbackId { get; }
	}
	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}
	public interface IShareResult : IResult
	{
		string PostId { get; }
	}
}
