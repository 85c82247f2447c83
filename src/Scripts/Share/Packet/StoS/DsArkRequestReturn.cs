/*
 * Plain data shapes for two kinds of returned result, with every field a string: result type,
 * result number and message, plus a nested RecordSet with account-related fields. DsArkUserReturn
 * creates its RecordSet in its constructor, so its recordSet starts non-null with every field
 * empty.
 */
using UnityEngine;
using Share;

namespace Share
{
	namespace Packet
	{
		namespace StoS
		{
			public class DsArkUserReturn 
			{
				public DsArkUserReturn()
				{
					this.resultType = string.Empty;
					this.resultNo = string.Empty;
					this.Message = string.Empty;
					this.recordSet = new RecordSet();
				}

				public string resultType	    { get; set; }
				public string resultNo		    { get; set; }
				public string Message { get; set; }
				public RecordSet recordSet    { get; set; }

				/// <summary>
				/// Nested per class, so DsArkUserReturn.RecordSet and DsArkReturn.RecordSet are
				/// distinct types with different field names and cannot be assigned to each other.
				/// </summary>
				public class RecordSet
				{
					public RecordSet()
					{
						this.BDAccessToken = string.Empty;
						this.GameKey = string.Empty;
						this.SvcAgree = string.Empty;
						this.uSn = string.Empty;
						this.usNickName = string.Empty;
						this.usStatus = string.Empty;
						this.logintype = string.Empty;
					}

					public string BDAccessToken		{ get; set; }
					public string GameKey			{ get; set; }
					public string SvcAgree			{ get; set; }
					public string uSn				{ get; set; }
					public string usNickName		{ get; set; }
					public string usStatus			{ get; set; }
					public string logintype			{ get; set; }
				}				
			}

			public class DsArkReturn 
			{
				/// <summary>
				/// Unlike DsArkUserReturn, this constructor leaves recordSet null, so reading
				/// recordSet.uSn on an unfilled result throws NullReferenceException.
				/// </summary>
				public DsArkReturn()
				{
					this.resultType = string.Empty;
					this.resultNo = string.Empty;
					this.Message = string.Empty;
				}

				public string resultType	    { get; set; }
				public string resultNo			{ get; set; }
				public string Message { get; set; }
				public RecordSet recordSet    { get; set; }

				public class RecordSet
				{
					public RecordSet()
					{
						this.uSn = string.Empty;
						this.uNickName = string.Empty;
						this.uSvcStatus = string.Empty;
						this.uLoginType = string.Empty;
					}
				

					public string uSn			{ get; set; }
					public string uNickName		{ get; set; }
					public string uSvcStatus	{ get; set; }
					public string uLoginType	{ get; set; }
				}
			}
		}
	}
}
