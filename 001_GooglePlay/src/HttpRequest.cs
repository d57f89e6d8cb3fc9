/*
 * Wraps one Unity WWW transfer as a polled request with optional automatic retries. The caller
 * sets parameters with AddParam, chooses a response type, and starts the transfer with
 * BeginGetRequest (parameters in the query string) or BeginPostRequest (parameters in a form).
 * Each Update call checks the transfer. On error it restarts up to pAutoTryTimes times and then
 * marks the request failed; on completion it copies the text or texture and marks the request
 * finished. mDone and mError together give the states read through pIsFinish and pIsError.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using CGUnity;

/// <summary>
/// http 请求.
/// </summary>
public class HttpRequest
{
	private const char PARAM_BEGIN = '?';
	private const char PARAM_KV_SPLIT = '=';
	private const char PARAM_PAIR_SPLIT = '&';

	private string mUrl;
    /// <summary>
    /// Holds both GET query parameters and POST form fields, depending on which Begin method is
    /// called.
    /// </summary>
    private Dictionary<string, object> mGetRequestParam;
    /// <summary>
    /// Retries used so far; Update compares it with mAutoTryTimes.
    /// </summary>
    private int mErrorTimes;
    /// <summary>
    /// Maximum retries after an error, with 0 meaning none; with 2, a request can be sent up to
    /// three times.
    /// </summary>
    private int mAutoTryTimes;
	private WWW mWWW;
	/// <summary>
	/// Kept so a retry resends the same form; null makes Atom_Begin send a GET.
	/// </summary>
	private WWWForm mPostForm;

    private ResponesType mResponesType;

	private bool mError;
	private bool mDone;
	private string mErrorString;

	private Texture2D mResponseTexture2D;
	private string mResponseString;

    /// <summary>
    /// Sum of the deltaTime values passed to Update while the transfer was still running; reset to
    /// 0 when a request begins.
    /// </summary>
    private float mRequestElapsedTime;

	private Response mRespone;

	public HttpRequest(string url)
	{
		mUrl = url;
        mGetRequestParam = new Dictionary<string, object>();
        mErrorTimes = 0;
        mAutoTryTimes = 0;
        mWWW = null;

        mResponesType = ResponesType.Text;

		mError = false;
		mDone = false;
        mErrorString = string.Empty;

		mResponseTexture2D = null;
		mResponseString = string.Empty;

		mRequestElapsedTime = 0;
        mRespone = null;
	}

	public string pUrl
	{
		get { return mUrl; }
		set { mUrl = value; }
	}

	public bool pIsFinish
	{
		// Completed with a response. When both flags are false, the request is not started or is
		// still running.
		get { return mDone && !mError; }
	}

	public bool pIsError
	{
		get { return mDone && mError; }
	}

	public string pErrorString
    {
        get { return mErrorString; }
    }

    public int pAutoTryTimes
    {
        get { return mAutoTryTimes; }
        set { mAutoTryTimes = value; }
    }

    public ResponesType pResponesType 
    {
        get { return mResponesType; }
        set { mResponesType = value; }
    }

	public Texture2D pResponseTexture2D
	{
		get { return mResponseTexture2D; }
	}

	public string pResponseString
	{
		get { return mResponseString; }
	}

    public Response pRespone
    {
        get { return mRespone; }
        set { mRespone = value; }
    }

    /// <summary>
    /// 开始一条Get请求.
    /// </summary>
	public bool BeginGetRequest()
    {
        if (null != mWWW)
        {
            return false;
        }

		if (string.IsNullOrEmpty(mUrl))
        {
            return false;
        }

		try
        {
            // Cleared so that a retry in Atom_Begin resends as a GET.
            mPostForm = null;
            mWWW = new WWW(GetRequestUrl());
        }
        catch (System.Exception e)
        {
            DebugLog.Error(GetType(),e);
            mWWW = null;
            return false;
        }
        
        mResponseTexture2D = null;
        mResponseString = string.Empty;

        mRequestElapsedTime = 0f;

        return true;
    }

    /// <summary>
    /// 开始一条Post请求.
    /// </summary>
    public bool BeginPostRequest()
    {
        if (null != mWWW)
        {
            return false;
        }

        if (string.IsNullOrEmpty(mUrl))
        {
            return false;
        }

        try
        {
            // The form fields come from the same parameter dictionary that the GET path uses.
            WWWForm form = CreatePostParamForm();
            if (null == form)
            {
                return false;
            }

            mPostForm = form;
            mWWW = new WWW(PostRequestUrl(), form);
        }
        catch (System.Exception e)
        {
            DebugLog.Error(GetType(), e);
            mWWW = null;
            return false;
        }

        mResponseTexture2D = null;
        mResponseString = string.Empty;

        mRequestElapsedTime = 0f;

        return true;
    }

    /// <summary>
    /// 销毁请求.
    /// </summary>
	public void Destroy()
    {
        // Disposes the transfer and resets URL, parameters, results and callback, so the URL and
        // parameters must be set again before a new Begin call.
        Atom_End();

        mUrl = string.Empty;
        mGetRequestParam.Clear();
        mErrorTimes = 0;

        mAutoTryTimes = 0;
        
        mError = false;
        mDone = false;
        mErrorString = string.Empty;

        mResponseTexture2D = null;
        mResponseString = string.Empty;

        mRequestElapsedTime = 0f;
        mRespone = null;
    }

    /// <summary>
    /// 主动结束一条请求
    /// 并且会触发错误状态(IsError == TRUE)
    /// </summary>
    public void DestroyAndError()
    {
        // The transfer is disposed before Atom_SetError runs, so mWWW is null there and
        // pErrorString ends up empty.
        Atom_End();
        Atom_SetError();
    }
    
    /// <summary>
    /// 主驱动器，主动调用此函数来保证http的进度
    /// </summary>
	public void Update(float deltaTime)
	{
        // Does nothing before a Begin call or once the request is done.
        if (null != mWWW && !mDone)
		{
            if (CheckDownloadError())
            {
                // Example: with pAutoTryTimes 2, the first two errors restart the transfer
                // (mErrorTimes goes to 1, then 2), and the third marks the request failed.
                if (mAutoTryTimes > 0 && mErrorTimes < mAutoTryTimes)//尝试重做
                {
                    ++mErrorTimes;
                    Atom_End();
                    // The old WWW is disposed before the new one is created; the elapsed time
                    // carries across retries.
                    Atom_Begin();
                }
                else//设置错误状态
                {
                    // mWWW is still set at this point, so its error text is copied into
                    // pErrorString.
                    Atom_SetError();
                }
            }
            else if (IsDownloadDone())
            {
                mError = false;
                mDone = true;
                Atom_SetFinish();
            }
            else
            {
                mRequestElapsedTime += deltaTime;
            }
		}
	}
	
    private bool CheckDownloadError()
    {
        // Update checks for an error before it checks for completion, so a transfer that ends with
        // an error counts as failed.
        if (null != mWWW && !string.IsNullOrEmpty(mWWW.error))
        {
            return true;
        }

        return false;
    }
	
	private bool IsDownloadDone()
	{
		if (null == mWWW)
		{
			return false;
		}

        try
        {
            // An exception from isDone is logged and treated as not done, so Update keeps polling.
            if (mWWW.isDone)
            {
                return true;
            }
        }
        catch (System.Exception e)
        {
            DebugLog.Error(e);
            return false;
        }

        return false;
	}

	/// <summary>
	/// A retry sends the same request as the first try: GET with its parameters, or POST with its form.
	/// </summary>
	private void Atom_Begin()
	{
		mWWW = null == mPostForm ? new WWW(GetRequestUrl()) : new WWW(PostRequestUrl(), mPostForm);

		mError = false;
		mDone = false;
		mErrorString = string.Empty;
	}

	private void Atom_End()
	{
		if (null != mWWW)
		{
			mWWW.Dispose();
		}
		mWWW = null;
	}

    private void Atom_SetError()
    {
        // Clears any partial response, so a failed request exposes no data.
        mResponseTexture2D = null;
        mResponseString = string.Empty;

        mError = true;
        mDone = true;
        mErrorString = string.Empty;

        if (null != mWWW)
        {
            mErrorString = mWWW.error;
        }
    }

	private void Atom_SetFinish()
	{
		mResponseTexture2D = null;
		mResponseString = string.Empty;

		mError = false;
		mDone = true;
		mErrorString = string.Empty;

        try
        {
            if (null != mWWW)
            {
                // Only the field that matches pResponesType is filled; the other stays null or
                // empty.
                if (pResponesType == ResponesType.Text)
                {
                    mResponseString = mWWW.text;
                }
                else if (pResponesType == ResponesType.Texture2D)
                {
                    mResponseTexture2D = mWWW.textureNonReadable;
                }
            }
        }
        catch (System.Exception e)
        {
            DebugLog.Error(GetType(), e);

            // A failure while reading the body turns the finished request into a failed one.
            Atom_SetError();
        }
    }

    /// <summary>
    /// Builds url?k1=v1&amp;k2=v2 in dictionary order, each key and value URL-encoded, so values
    /// containing &amp;, = or + reach the server as they are.
    /// </summary>
    private string GetRequestUrl()
    {
        // With no parameters, the URL is used unchanged.
        if (mGetRequestParam.Count <= 0)
        {
            return mUrl;
        }

        string key;
        object value;
        string valueStr;
        int i = 0;
        System.Text.StringBuilder sb = new StringBuilder();
        sb.Append(mUrl);
        var Iter = mGetRequestParam.GetEnumerator();
        while (Iter.MoveNext())
        {
            key = Iter.Current.Key;
            value = Iter.Current.Value;

            try
            {
                // A null value becomes an empty string, because Convert.ToString returns
                // string.Empty for null.
                valueStr = System.Convert.ToString(value);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                valueStr = string.Empty;
            }

            // The first pair is preceded by ? and later pairs by &; for example a=1 and b="x y"
            // give url?a=1&b=x%20y.
            if (i == 0)
            {
                sb.Append(PARAM_BEGIN);
            }
            else
            {
                sb.Append(PARAM_PAIR_SPLIT);
            }

            sb.Append(System.Uri.EscapeDataString(key));
            sb.Append(PARAM_KV_SPLIT);
            sb.Append(System.Uri.EscapeDataString(valueStr));
            
            ++i;
        }

        return sb.ToString();
    }

    private string PostRequestUrl()
    {
        //目前暂定为全路径.
        return mUrl;
    }

    private WWWForm CreatePostParamForm()
    {
        string key;
        object value;
        string valueStr;
        WWWForm form = new WWWForm();
        var Iter = mGetRequestParam.GetEnumerator();
        while (Iter.MoveNext())
        {
            key = Iter.Current.Key;
            value = Iter.Current.Value;

            try
            {
                valueStr = System.Convert.ToString(value);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                valueStr = string.Empty;
            }

            // Every parameter becomes a text field; an empty dictionary gives an empty form, which
            // BeginPostRequest still sends.
            form.AddField(key, valueStr);
        }

        return form;
    }

    /// <summary>
    /// 附加一个参数.
    /// </summary>
    public void AddParam(string key, object val)
    {
        // Adding an existing key replaces its value instead of throwing.
        if (!mGetRequestParam.ContainsKey(key))
        {
            mGetRequestParam.Add(key, val);
        }
        else
        {
            mGetRequestParam[key] = val;
        }
    }

    /// <summary>
    /// 移除某个参数.
    /// </summary>
    public void RemoveParam(string key)
    {
        // Parameter changes take effect on the next Begin; a GET retry also rebuilds its URL from
        // the current parameters, while a POST retry reuses the saved form.
        mGetRequestParam.Remove(key);
    }

    /// <summary>
    /// http回复类型.
    /// </summary>
    public enum ResponesType
    {
        /// <summary>
        /// Selects which field Atom_SetFinish fills from the response.
        /// </summary>
        Text = 0 ,
        Texture2D = 1,
    }

    /// <summary>
    /// http回复时的回调函数.
    /// 优先级大于通过notify通知http返回结果.
    /// </summary>
    public delegate void Response(HttpRequest request);


}
