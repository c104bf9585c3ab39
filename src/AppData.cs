/*
 * Returns a device id that is resolved lazily and cached in a static field. It is taken from
 * PlayerPrefs first, then from the system's unique identifier, then from a new GUID; the last two
 * are saved back to PlayerPrefs.
 */
using UnityEngine;
using System;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public static class AppData
{
    public static void Init()
    {
        // Clearing the cache makes the next DeviceId read load it again.
        m_deviceId = string.Empty;
    }

    static string m_deviceId = string.Empty;
    public static string DeviceId
    {
        get
        {
            if (string.IsNullOrEmpty(m_deviceId))
            {
                m_deviceId = PlayerPrefs.GetString("deviceId");
                if (string.IsNullOrEmpty(m_deviceId))
                {
                    m_deviceId = SystemInfo.deviceUniqueIdentifier;
                    if (string.IsNullOrEmpty(m_deviceId))
                    {
                        m_deviceId = System.Guid.NewGuid().ToString();
                    }
                    PlayerPrefs.SetString("deviceId", m_deviceId);
                    PlayerPrefs.Save();
                }
            }
            return m_deviceId;
        }
    }
}
