/*
 * Holds the one SmartFox client shared between scenes in a static field. On first access it
 * creates a host GameObject so that OnApplicationQuit can disconnect the client when the game
 * exits.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Util;

public class SmartFoxConnection : MonoBehaviour
{
    private static SmartFoxConnection mInstance;
    private static SmartFox sfs;

    public static SmartFox Connection
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("SmartFoxConnection").AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
            }
            return sfs;
        }
        set
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("SmartFoxConnection").AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
            }
            sfs = value;
        }
    }

    /// <summary>
    /// Checks only the stored client and, unlike Connection, creates no host object.
    /// </summary>
    public static bool IsInitialized
    {
        get
        {
            return sfs != null;
        }
    }


    void OnApplicationQuit()
    {
        if (sfs != null && sfs.IsConnected)
        {
            sfs.Disconnect();
        }
    }
}
