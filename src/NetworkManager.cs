/*
 * Sends HTTP requests through UniRx's ObservableWWW with an 8-second timeout per attempt and
 * retries on any error. It hands the response text to res or, once retries run out, calls
 * errorRes. callServerPost and callServerGet prefix AppUrl; callHttpGet takes a full URL and waits
 * 4 seconds between retries instead of 1.
 */
using UnityEngine;
using UniRx;
using System;
using SimpleJSON;

public class NetworkManager : MonoBehaviour
{
    public static string AppUrl = "https://game-server.example/api/";

    public static void callServerPost(string uri, WWWForm form, NetworkRes res, NetworkErrorRes errorRes = null)
    {

        // A WWWErrorException left after retrying is handled by CatchIgnore, which calls errorRes
        // and ends the stream quietly. Any other error, such as a timeout, reaches errorResponse
        // instead, so errorRes runs once either way.
        ObservableWWW.Post(AppUrl + uri, form).Timeout(TimeSpan.FromSeconds(8))
        .OnErrorRetry((Exception ex) =>
        {
            Debug.Log("OnErrorRetry " + uri);
        }, 2, TimeSpan.FromSeconds(1))
        .CatchIgnore((WWWErrorException ex) =>
        {
            if (errorRes != null)
            {
                errorRes();
            }
        })
        .Subscribe(x => res(x), ex => errorResponse(ex, errorRes));

    }

    public static void callServerGet(string uri, NetworkRes res, NetworkErrorRes errorRes = null)
    {

        ObservableWWW.Get(AppUrl + uri).Timeout(TimeSpan.FromSeconds(8))
        .OnErrorRetry((Exception ex) =>
        {
            Debug.Log("OnErrorRetry " + uri);
        }, 2, TimeSpan.FromSeconds(1))
        .CatchIgnore((WWWErrorException ex) =>
        {
            if (errorRes != null)
            {
                errorRes();
            }
        })
        .Subscribe(x => res(x), ex => errorResponse(ex, errorRes));

    }

    public static void callHttpGet(string uri, NetworkRes res, NetworkErrorRes errorRes = null)
    {
        ObservableWWW.Get(uri).Timeout(TimeSpan.FromSeconds(8))
            .OnErrorRetry((Exception ex) => { Debug.Log("OnErrorRetry " + uri); }, 2, TimeSpan.FromSeconds(4))
            .CatchIgnore((WWWErrorException ex) =>
            {
                if (errorRes != null)
                {
                    errorRes();
                }
            })
            .Subscribe(x => res(x), ex => errorResponse(ex, errorRes));
    }

    static void errorResponse(Exception ex, NetworkErrorRes errorRes)
    {
        Debug.Log("Sushi ErrorResponse called");
        Debug.LogException(ex);
        if (errorRes != null)
        {
            errorRes();
        }
    }

    /// <summary>
    /// Returns the server's Msg text when the reply has an Error key, else null; SimpleJSON
    /// compares a missing key as equal to null.
    /// </summary>
    public static String checkError(JSONNode resData)
    {
        if (resData["Error"] != null)
        {
            return resData["Msg"];
        }
        return null;
    }


}
