/*
 * Wraps Unity's Debug logging so that messages, warnings, errors and exceptions are printed only
 * when AppConfig reports a DEV build. In any other build type every call does nothing. Each method
 * passes the optional context object on to Debug only when it is non-null, so the console can
 * highlight that object when the entry is selected.
 */
using UnityEngine;

public static class Log
{
    /// <summary>
    /// Object here is UnityEngine.Object, since System is not imported. The build type is checked
    /// inside the call, so the caller still pays to build sMessage even when nothing is printed.
    /// </summary>
    public static void Msg(object sMessage, Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            if (context == null)
            {
                Debug.Log(sMessage);
            }
            else
            {
                Debug.Log(sMessage, context);
            }
        }
    }

    public static void Msg_Warning(object sMessage, Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            if (context == null)
            {
                Debug.LogWarning(sMessage);
            }
            else
            {
                Debug.LogWarning(sMessage, context);
            }
        }
    }

    public static void Msg_Error(object sMessage, Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            if (context == null)
            {
                Debug.LogError(sMessage);
            }
            else
            {
                Debug.LogError(sMessage, context);
            }
        }
    }

    public static void Msg_Exception(System.Exception exception, Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            if (context == null)
            {
                Debug.LogException(exception);
            }
            else
            {
                Debug.LogException(exception, context);
            }
        }
    }
}
