/*
 * General static helpers for the game: platform and save-path checks, angle and raycast math,
 * number and text formatting, a time-until-tomorrow countdown, a network probe, layer and GUID
 * utilities, digit counting and an in-place array shuffle. None of them keep state between calls.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class clAuxFunctions
{
    public static string mGetApplicationSavePath()
	{
        string lPath = Application.dataPath;
        switch (Application.platform)
        {
            // In the Windows editor dataPath ends in the Assets folder, so cutting at the last
            // slash gives the project folder. For example, "C:/Game/Assets" becomes "C:/Game/".
            // The Windows player keeps dataPath without a trailing slash, and any other platform
            // gets dataPath unchanged.
            case RuntimePlatform.WindowsEditor: lPath = lPath.Substring(0, lPath.LastIndexOf("/")) + "/";  break;
            case RuntimePlatform.WindowsPlayer: break;
            case RuntimePlatform.IPhonePlayer:  lPath = Application.persistentDataPath + "/";              break;
            case RuntimePlatform.Android:       lPath = Application.persistentDataPath + "/";              break;
        }
        return lPath;
    }
    public static bool mIsMobile()
    {
        if (Application.isEditor)
            return false;

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            return true;

        return false;
    }
    public static bool mIsApproximately(float aValueA, float aValueB, float aTolerance)
    {
        // The comparison is strict, so a difference exactly equal to the tolerance is not
        // approximate.
        return (Mathf.Abs(aValueA - aValueB) < aTolerance);
    }
    public static float mAngleSigned( Vector3 v1, Vector3 v2, Vector3 n )
    {
        // The sign comes from whether v1×v2 points along n. Example: v1=(0,0,1), v2=(1,0,0),
        // n=(0,1,0) gives a cross product of (0,1,0), a dot of 1 with n and 0 between the vectors,
        // so atan2(1,0)=90. The result is in degrees from -180 to 180.
        return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * (180f/Mathf.PI);
    }
    public static float mGetSignedAngleOn2DPlane(Quaternion aRotationA, Quaternion aRotationB)
    {
        Vector3 lDirectionA = aRotationA * Vector3.forward;
        Vector3 lDirectionB = aRotationB * Vector3.forward;
        // Heading on the XZ plane, measured from +Z toward +X, ignoring pitch.
        float lHeadingA = Mathf.Atan2(lDirectionA.x, lDirectionA.z) * 180 / Mathf.PI;
        float lHeadingB = Mathf.Atan2(lDirectionB.x, lDirectionB.z) * 180 / Mathf.PI;
        // DeltaAngle gives the shortest signed turn. For example, headings 350 and 10 give 20, not
        // -340.
        return Mathf.DeltaAngle(lHeadingA,lHeadingB);
    }
    public static bool mRaycast(    Vector3 aPosition
                                  , float   aDistance
                                  , Vector3 aDirection
                                  , int     aLayerMask
                                  , bool    aDraw)
    {
        Ray lRay = new Ray(aPosition, aDirection);
        // The debug ray is only drawn in the editor Scene view and does not affect the result.
        if (aDraw) Debug.DrawRay(lRay.origin, lRay.direction * aDistance, Color.red);
        if ( Physics.Raycast(lRay, aDistance, aLayerMask) )
        {
            return true;
        }
        return false;
    }
    public static void mSetTextureOnSpriteRenderer(Texture2D tex, SpriteRenderer spRenderer)
    {
        // A fresh block replaces any property block already on the renderer. This overrides
        // _MainTex without creating a material instance.
        MaterialPropertyBlock lMatBlock = new MaterialPropertyBlock();
        lMatBlock.SetTexture("_MainTex", tex);
        spRenderer.SetPropertyBlock(lMatBlock);
    }
    //------------------
    // String Helpers
    //------------------
    public static string mFormatValue(int aValue)
    {
        // N0 adds the current culture's group separators with no decimals, for example 1234567
        // becomes "1,234,567" under an English culture.
        return aValue.ToString("N0");
    }

    public static string mFormatValue(int aValue, int aNumDigits)
    {
        //https://docs.microsoft.com/en-us/dotnet/standard/base-types/standard-numeric-format-strings
        if (aNumDigits == 7) return aValue.ToString("0,000,000");
        // The patterns zero-pad to the digit count, for example 42 with 6 becomes "000,042".
        // Longer values still print all their digits.
        if (aNumDigits == 6) return aValue.ToString("000,000");
        if (aNumDigits == 5) return aValue.ToString("00,000");
        if (aNumDigits == 4) return aValue.ToString("0,000");
        if (aNumDigits == 3) return aValue.ToString("000");
        if (aNumDigits == 2) return aValue.ToString("00");
        // Any other digit count, including 1 and 8 or more, gets no padding or grouping.
        return  aValue.ToString();
    }
    public static string mBoxStringAtCharCount(int aCharCount,string aString)
    {
        string lResult = string.Empty;
        // Splits only on "\n", so a "\r" before it stays in the line.
        string[] lLineBreaks = Regex.Split(aString,"\n");
        foreach(string lLine in lLineBreaks)
        {
            int lCount = 0;
            for(int i=0;i<lLine.Length;i++)
            {
                lResult += lLine[i];
                lCount += 1;
                // Breaks after a space once the line holds at least aCharCount-1 characters, but
                // never on a trailing space. Example with 6 and "ab cd ef gh": the space at count
                // 6 breaks, giving "ab cd \nef gh\n". Words are never split, so a line can exceed
                // the limit.
                if( (lLine[i]==' ') && (lCount>=(aCharCount-1))  && (i!=(lLine.Length-1)) )
                {
                    lCount = 0;
                    lResult += "\n";
                }
            }
            // Every source line, the last included, ends with a newline.
            lResult += "\n";
        }
        return  lResult;
    }
    public static string mBoxStringAtCharCountNoReturnAtTheEnd(int aCharCount,string aString)
    {
        string lResult = string.Empty;
        string[] lLineBreaks = Regex.Split(aString,"\n");
        foreach(string lLine in lLineBreaks)
        {
            int lCount = 0;
            for(int i=0;i<lLine.Length;i++)
            {
                // With no newline added per source line, the original line breaks disappear, so
                // "ab\ncd" becomes "abcd".
                lResult += lLine[i];
                lCount += 1;
                if( (lLine[i]==' ') && (lCount>=(aCharCount-1))  && (i!=(lLine.Length-1)) )
                {
                    lCount = 0;
                    lResult += "\n";
                }
            }
        }
        return  lResult;
    }
    //------------------
    // Date, Time & Network
    //------------------
    public static TimeSpan mAvaliateTime24h(DateTime aStartDate, int aOffset)
    {
        TimeSpan lResult = new TimeSpan(0);
        DateTime lCurrentDate;
        DateTime lDayToReceive;
        //calculate date
        int lSeconds = (int)Time.realtimeSinceStartup - aOffset;
        lCurrentDate = aStartDate.AddSeconds(lSeconds);
        lDayToReceive = aStartDate.AddDays(1);
        lDayToReceive = new DateTime( lDayToReceive.Year, lDayToReceive.Month, lDayToReceive.Day );
        //if the month and day dont match, failed
        if (aStartDate.Month != lCurrentDate.Month)
            return  lResult;
        if (aStartDate.Day != lCurrentDate.Day)
            return  lResult;
        // Reached only if the estimate has the same month and day as aStartDate. Otherwise a zero
        // span is returned. Example: a 10:00 start with 3600 seconds elapsed and no offset gives
        // 11:00, leaving 13 hours.
        lResult = new TimeSpan(lDayToReceive.Ticks - lCurrentDate.Ticks);
        return  lResult;
    }
    public static bool mIsNetworkAvailable()
    {
        try 
        {
            // A synchronous request that blocks the calling thread until a response or error
            // arrives.
            System.Net.HttpWebRequest lRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://www.google.com");
            using (var lResponse = (System.Net.HttpWebResponse)lRequest.GetResponse())
            {
                // Only status codes 200 through 298 count as online.
                return (int)lResponse.StatusCode < 299 && (int)lResponse.StatusCode >= 200;
            }
        }
        catch 
        {
            // Any exception, including the one GetResponse raises for error statuses, means
            // offline.
            return  false;
        }
    }
    public static void mSetLayerRecursively(ref GameObject aGameObject, string aLayerName) 
	{
		int lNewLayer = LayerMask.NameToLayer(aLayerName);
        // Passing true includes inactive children, and the root's own Transform is in the list, so
        // the root changes layer too.
        Transform[] lTransforms = aGameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in lTransforms)
		{
			t.gameObject.layer = lNewLayer;
		}
	}
    public static string mGetUniqueIdentifier()
    {
        // Each call returns a new GUID in its hyphenated 36-character form.
        return Guid.NewGuid().ToString();
    }
    public static string mReverseString(string aString)
    {
        // Reverses char by char, so the result has the same length as the input.
        char[] lCharArray = aString.ToCharArray();
        Array.Reverse(lCharArray);
        return new string(lCharArray);
    }
    //
    // Apple Helpers
    //
    public static float mGetiOSVersion()
    {
        return  0.0f;
    }
    //https://docs.unity3d.com/ScriptReference/iOS.Device-generation.html
    public static UnityEngine.iOS.DeviceGeneration mGetDeviceGeneration()
    {
        return  default(UnityEngine.iOS.DeviceGeneration);
    }
    //------------------
    // Generics
    //------------------
    // Count the amount of digits in a integer
    public static int mGetNumberCount(int aNumber)
    {
        // Nested range checks find the digit count in at most four comparisons. Any negative value
        // is below 10 and returns 1, and int.MaxValue returns 10.
        if (aNumber < 100000)
        {
            // 5 or less
            if (aNumber < 100)
            {
                // 1 or 2
                if (aNumber < 10)
                    return 1;
                else
                    return 2;
            }
            else
            {
                // 3 or 4 or 5
                if (aNumber < 1000)
                    return 3;
                else
                {
                    // 4 or 5
                    if (aNumber < 10000)
                        return 4;
                    else
                        return 5;
                }
            }
        }

        // 6 or more
        if (aNumber < 10000000)
        {
            // 6 or 7
            if (aNumber < 1000000)
                return 6;
            else
                return 7;
        }
        else
        {
            // 8 to 10
            if (aNumber < 100000000)
                return 8;
            else
            {
                // 9 or 10
                if (aNumber < 1000000000)
                    return 9;
                else
                    return 10;
            }
        }
    }
    //-------------
    // Array
    //-------------
    public static void mShuffle<T>(T[] array)
    {
        System.Random rnd = new System.Random();
        for (int i = 0, n = array.Length; i < n; i++)
        {
            // Fisher–Yates: r is picked from i to n-1, since NextDouble is below 1, and swapped
            // into slot i, so each slot is fixed once going forward.
            int r = i + (int)(rnd.NextDouble() * (n - i));
            T t = array[r];
            array[r] = array[i];
            array[i] = t;
        }
    }
}
