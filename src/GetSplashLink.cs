/*
 * Downloads a plist-style text document from the static mainServerUrl when the component starts
 * and copies chosen entries into PlayerPrefs. GetUrl waits for the WWW request. Only on success
 * does it pass the text to manipulateXMLString, which pairs keys with values by position. It then
 * stores CanshowCustomPopup and the Game and Image URL entries under the same names. mainServerUrl
 * must be assigned before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class GetSplashLink : MonoBehaviour
{
    WWW www;
    public static string mainServerUrl;
    Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();


    void Start()
    {
        StartCoroutine(GetUrl(mainServerUrl));
    }

    IEnumerator GetUrl(string url)
    {
        www = new WWW(url);
        yield return www;
        // A failed request leaves PlayerPrefs untouched, so values stored earlier stay in place.
        if (String.IsNullOrEmpty(www.error))
        {
            ratingDictionary = manipulateXMLString(www.text);
            PlayerPrefs.SetString("CanshowCustomPopup", ratingDictionary["CanshowCustomPopup"].ToString());
            
            // i runs from 1 to 7, writing keys such as Game3Url and Image3Url, so all 14 of these
            // keys must be present in the response.
            for (int i = 1; i <= 7; i++)
            {
                PlayerPrefs.SetString("Game" + i + "Url", ratingDictionary["Game" + i + "Url"].ToString());
                PlayerPrefs.SetString("Image" + i + "Url", ratingDictionary["Image" + i + "Url"].ToString());
            }
        }
    }

    public static string sameAppCheck;

    Dictionary<string, string> manipulateXMLString(string xmlFile)
    {

        List<string> Keys = new List<string>();
        List<string> Values = new List<string>();
        Dictionary<string, string> ratingDictionaryLocal = new Dictionary<string, string>();
        string key = string.Empty;
        string value = string.Empty;
        // Splitting on the opening tags leaves each piece starting with one element's content:
        // "<key>A</key><string>x</string>" gives "", "A</key>" and "x</string>".
        string[] strArr = xmlFile.Split(new string[] { "<key>", "<string>", "<integer>" }, StringSplitOptions.None);
        foreach (string item in strArr)
        {
            if (item.Contains("</key>"))
            {
                key = item.Replace("</key>", string.Empty);
                key = key.Trim();
                Keys.Add(key);
            }
            if (item.Contains("</string>"))
            {
                // The last value before </dict> also carries that closing tag, so the text is cut
                // at the first "</" instead. An empty value, where ind is 0, is not added.
                if (item.Contains("</dict>"))
                {
                   int ind = item.IndexOf("</");
                    string v = item;
                    if (ind > 0)
                    {
                        v = v.Substring(0, ind);
                        v = v.Trim();
                        Values.Add(v);
                    }
                   
                }
                else
                {
                    value = item.Replace("</string>", string.Empty);
                    value = value.Trim();
                    Values.Add(value);
                }
            }
            else if (item.Contains("</integer>"))
            {
                if (item.Contains("</dict>"))
                {
                    int ind = item.IndexOf("</");
                    string v = item;
                    if (ind > 0)
                    {
                        v = v.Substring(0, ind);
                        v = v.Trim();
                        Values.Add(v);
                    }

                }
                else
                {
                    value = item.Replace("</integer>", string.Empty);
                    value = value.Trim();
                    Values.Add(value);
                }
            }
        }

        // Keys and values are paired by position, so the document must list them alternately, and
        // a repeated key makes Dictionary.Add throw.
        for (int i = 0; i < Keys.Count; i++)
        {
            ratingDictionaryLocal.Add(Keys[i], Values[i]);
        }

        return ratingDictionaryLocal;

    }


    void Update()
    {

    }


}
