using System;
using UnityEngine;

/// <summary>
/// 안드로이드 플러그인 래퍼. 플러그인이 없는 기기로 답한다: 보안 모듈은 알릴 것 없이 성공, 결제는 미결제.
/// </summary>
public class AndroidMgr
{
    public enum PurchaseError
    {
        Ok,
        CheckNoItem,
        Canceled,
    }

    /// <summary>
    /// 결제 결과 코드 (BILLING_RESPONSE_RESULT_USER_CANCELED)
    /// </summary>
    const int BILLING_USER_CANCELED = 1;

    static AndroidMgr m_instance = null;

    /// <summary>
    /// 해킹 감지 (XignCode 콜백이 켠다)
    /// </summary>
    public static bool IsHackDetected = false;

    public string mAndroidGcmRegID = string.Empty;

    int m_errorNumber = 0;
    string m_xignErrCode = string.Empty;
    string m_payload = string.Empty;
    string m_orderID = string.Empty;
    string m_originalJson = string.Empty;
    string m_signature = string.Empty;

    public static AndroidMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new AndroidMgr();
        }
        return m_instance;
    }

    public bool InitXignCode(ref int errorCode)
    {
        errorCode = 0;
        return true;
    }

    public string GetXignErrCode()
    {
        return m_xignErrCode;
    }

    /// <summary>
    /// 푸시 등록. 등록 ID 를 주는 서비스가 없으므로 mAndroidGcmRegID 는 비어 있다.
    /// </summary>
    public void GCMInit()
    {
    }

    public void TnkAction()
    {
    }

    public void OpenSetting()
    {
    }

    /// <summary>
    /// 권한 요청: 묻지 않아도 되는 기기이므로 허가로 답한다.
    /// </summary>
    public void CheckPermission(string permission, int requestCode, string message, Action<int, bool> result)
    {
        if (result != null)
        {
            result(requestCode, true);
        }
    }

    public void PurchaseProduct(string productID, string payload, Action<PurchaseError> result)
    {
        m_payload = payload;
        m_orderID = string.Empty;
        m_errorNumber = BILLING_USER_CANCELED;
        if (result != null)
        {
            result(PurchaseError.Canceled);
        }
    }

    public void CheckProduct(string productID, string payload, Action<PurchaseError> result)
    {
        if (result != null)
        {
            result(PurchaseError.CheckNoItem);
        }
    }

    public void ConsumeProduct(string productID, string payload, Action<PurchaseError> result)
    {
        if (result != null)
        {
            result(PurchaseError.CheckNoItem);
        }
    }

    public int GetErrorNumber()
    {
        return m_errorNumber;
    }

    public string GetPayload()
    {
        return m_payload;
    }

    public string GetOrderID()
    {
        return m_orderID;
    }

    public string GetOriginalJson()
    {
        return m_originalJson;
    }

    public string GetBase64Signature()
    {
        return m_signature;
    }
}
