/*
 * Sends a JSON POST through Unity's WWW and reports the result through callbacks.
 * creatJsonController puts the component on a new GameObject, because coroutines need a
 * MonoBehaviour to run. POST encodes the body as UTF-8 and starts a coroutine that waits for the
 * response, then calls success with the text or error.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;

public class JSONControll : MonoBehaviour
{
    string url = "http://stats.example/stat.php";

    public JSONControll()
    {
    }

    public static JSONControll creatJsonController()
    {
        GameObject go = new GameObject();
        return go.AddComponent<JSONControll>();
    }        

    public void POST(string Request, Action<string> parsingJson, Action errorCallback)
    {
        // HTTP POST request
        var content = Encoding.UTF8.GetBytes(Request.ToCharArray());
        Hashtable headers = new Hashtable();
        headers.Add("Content-Type", "application/json");
        WWW www = new WWW(url, content, headers); 
        StartCoroutine(WaitForRequestDeafult(www, parsingJson, errorCallback));
    }

    IEnumerator WaitForRequestDeafult(WWW www, Action<string> success, Action error)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            success(www.text);
        }
        else
        {
            error();
        }
        // If either callback throws, this Dispose call is never reached.
        www.Dispose();
    }

}
