/*
 * Keeps a list of live HTTP requests and drives them from Update, which the owner must call
 * repeatedly. Update advances every request and sorts the finished and failed ones into two lists.
 * It then hands each one to its own Response callback, or to Notify_OnHttpResponse when it has
 * none, and destroys it. Destroy is deferred while those callbacks run: it sets a flag that Update
 * checks at its end. Tearing down forces every remaining request into the error path, delivers it,
 * and clears all notifiers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CGUnity;

/// <summary>
/// Http客户端的基类.
/// </summary>
public partial class HttpClientBase
{
    private const string HTTP_FLAG = "://";

    private List<HttpRequest> mRequestList;
    private List<HttpRequest> mErrorList;
    private List<HttpRequest> mFinishList;

    private NotifyList<INotifyHttpClient> mNotifyList;

    /// <summary>
    /// True while finish or error callbacks run; Destroy checks it so the lists are not cleared
    /// from inside a callback loop.
    /// </summary>
    private bool mIsProcessing;
    /// <summary>
    /// Set by Destroy during processing so Update runs the teardown afterward; DestroyImmediate
    /// also holds it true so a Destroy call from a callback returns early.
    /// </summary>
    private bool mIamWillBeDestroy;

    public HttpClientBase()
	{
		mRequestList = new List<HttpRequest>();
		mErrorList = new List<HttpRequest>();
		mFinishList = new List<HttpRequest>();
		mNotifyList = new NotifyList<INotifyHttpClient>();
		mIsProcessing = false;
        mIamWillBeDestroy = false;
	}

    /// <summary>
    /// 请主动调用Destroy来释放资源.
    /// </summary>
	public virtual void Destroy()
	{
        if (mIamWillBeDestroy)
        {
            return;
        }

        if (mIsProcessing)
        {
            mIamWillBeDestroy = true;
            return;
        }

        DestroyImmediate();
	}
	
    /// <summary>
    /// 创建一条请求.
    /// </summary>
	public HttpRequest CreateRequest(string baseUrl)
	{
        if (!IsUrlValid(baseUrl))
        {
            DebugLog.Error(GetType(), "url error: " + baseUrl);
            return null;
        }

        HttpRequest request = new HttpRequest(baseUrl);
        
        if (null == request)
        {
            DebugLog.Error(GetType(), "can not create request");
            return null;
        }
        
        // The request is tracked but not started; the caller adds parameters and calls
        // BeginGetRequest or BeginPostRequest on it, and Update drives it from then on.
        mRequestList.Add(request);

	    return request;
	}

    /// <summary>
    /// 创建一条GET请求，并发送它.
    /// </summary>
    public HttpRequest BeginGetRequest(string fullUrl)
    {
        if (!IsUrlValid(fullUrl))
        {
            DebugLog.Error(GetType(), "url error: " + fullUrl);
            return null;
        }

        HttpRequest request = new HttpRequest(fullUrl);
        
        // If starting fails, the request is never added to the list, so it is never updated or
        // delivered.
        if (!request.BeginGetRequest())
        {
            DebugLog.Error(GetType(), "can not begin request: " + fullUrl);
            return null;
        }

        mRequestList.Add(request);

        return request;
    }

    /// <summary>
    /// 销毁一条请求.
    /// </summary>
	public bool DestroyRequest(HttpRequest request)
	{
        if (null == request)
        {
            return false;
        }

        // Only a request that is still tracked is destroyed; a second call for the same request
        // returns false.
        if (mRequestList.Remove(request))
        {
            request.Destroy();
            return true;
        }

        return false;
	}

    /// <summary>
    /// 注册通知.
    /// </summary>
	public void RegisterNotify(INotifyHttpClient notify)
	{
        // A notifier that is already registered is logged and not added again.
        if (mNotifyList.Contains(notify))
        {
            DebugLog.Error(GetType(), "repeat error");
            return;
        }

        mNotifyList.Add(notify);
	}

    /// <summary>
    /// 反注册通知.
    /// </summary>
	public void UnregisterNotify(INotifyHttpClient notify)
	{
        mNotifyList.Remove(notify);
	}

    /// <summary>
    /// 反注册所有通知.
    /// </summary>
	public void UnregisterAllNotify()
	{
        mNotifyList.Clear();
	}

    private void BeginProcess()
    {
        mIsProcessing = true;
    }

    private void EndProcess()
    {
        if (!mIsProcessing)
        {
            DebugLog.Error(GetType(), "EndProcess but not with BeginProcess.");
        }

        mIsProcessing = false;
    }

    private void ProcessRequest(float deltaTime)
    {
        // Each request is updated once. pIsFinish and pIsError cannot both be true, so a completed
        // request goes into exactly one list, and a running one stays only in mRequestList.
        for (int i = 0; i < mRequestList.Count; ++i)
        {
            mRequestList[i].Update(deltaTime);
            if (mRequestList[i].pIsFinish)
            {
                mFinishList.Add(mRequestList[i]);
            }
            else if (mRequestList[i].pIsError)
            {
                mErrorList.Add(mRequestList[i]);
            }
        }
    }

    private void ProcessError()
    {
        if (mErrorList.Count <= 0)
        {
            return;
        }

        // Marks processing so that a Destroy called from a callback is deferred instead of
        // clearing lists mid-loop.
        BeginProcess();

        HttpRequest.Response respone = null;
        for (int i = 0; i < mErrorList.Count; ++i)
        {
            respone = mErrorList[i].pRespone;

            if (null != respone)
            {
                // A per-request callback takes priority; the notifiers are used only when none is
                // set.
                respone(mErrorList[i]);
            }
            else
            {
                Notify_OnHttpResponse(mErrorList[i]);
            }

            // Removes the request and resets all its fields, so a callback must copy the response
            // it needs before returning.
            DestroyRequest(mErrorList[i]);
        }

        mErrorList.Clear();

        EndProcess();
    }

    private void ProcessFinish()
    {
        if (mFinishList.Count <= 0)
        {
            return;
        }

        BeginProcess();

        HttpRequest.Response respone = null;
        for (int i = 0; i < mFinishList.Count; ++i)
        {
            respone = mFinishList[i].pRespone;

            if (null != respone)
            {
                respone(mFinishList[i]);
            }
            else
            {
                Notify_OnHttpResponse(mFinishList[i]);
            }

            DestroyRequest(mFinishList[i]);
        }

        mFinishList.Clear();

        EndProcess();
    }

    /// <summary>
    /// 需要主动调用此函数，来保证http的进度. 
    /// deltaTime由外界传入,只是为了计算请求耗时的，
    /// 如果不关心，也可以直接传入0
    /// </summary>
    public void Update(float deltaTime)
    {
        ProcessRequest(deltaTime);

        // Within one Update, finished requests are delivered before failed ones.
        ProcessFinish();
        ProcessError();

        //最后检查资源是否需要被释放.
        if(mIamWillBeDestroy)
        {
            // Runs the teardown that was deferred by a Destroy call made during the callbacks
            // above.
            DestroyImmediate();
        }
    }

    /// <summary>
    /// 立即销毁.
    /// </summary>
    private void DestroyImmediate()
    {
        // Held true during teardown so a Destroy call from a callback returns at once instead of
        // re-entering.
        mIamWillBeDestroy = true;
        for (int i = 0; i < mRequestList.Count; ++i)
        {
            // Every request still tracked is stopped and marked failed, so its owner gets one
            // error delivery rather than silence.
            mRequestList[i].DestroyAndError();
            mErrorList.Add(mRequestList[i]);
        }

        ProcessFinish();
        // Delivers and destroys each forced failure; DestroyRequest removes them from mRequestList
        // while ProcessError walks its own list.
        ProcessError();

        mRequestList.Clear();

        UnregisterAllNotify();

        // Reset at the end, leaving an empty client that accepts new requests and registrations.
        mIamWillBeDestroy = false;
    }

    protected bool IsUrlValid(string url)
    {
        return url.Contains(HTTP_FLAG);
    }
}
