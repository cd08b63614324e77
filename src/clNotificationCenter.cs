using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clNotificationCenter
 * 
 *	Description:	Posts named notifications to the observers registered for them; a post
 *					calls the observer's public method of that name, with no arguments
 * 
---------------------------------------------------------------------------------------*/
public class clNotificationCenter
{
    private static Dictionary<string, List<Component>> pObservers = new Dictionary<string, List<Component>>();

    //---
    public static void AddObserver(Component aObserver, string aName)
    {
        if (!pObservers.ContainsKey(aName))
        {
            pObservers[aName] = new List<Component>();
        }
        if (!pObservers[aName].Contains(aObserver))
        {
            pObservers[aName].Add(aObserver);
        }
    }

    //---
    public static void RemoveObserver(Component aObserver, string aName)
    {
        if (pObservers.ContainsKey(aName))
        {
            pObservers[aName].Remove(aObserver);
        }
    }

    //---
    public static void PostNotification(Component aSender, string aName)
    {
        if (!pObservers.ContainsKey(aName))
        {
            return;
        }

        // A copy, since an observer may add or remove observers while it is called.
        List<Component> lList = new List<Component>(pObservers[aName]);
        for (int i = 0; i < lList.Count; i++)
        {
            // Skips an observer removed by an earlier one, and drops one whose object is gone.
            if (!pObservers[aName].Contains(lList[i]))
            {
                continue;
            }
            if (lList[i] == null)
            {
                pObservers[aName].Remove(lList[i]);
                continue;
            }

            MethodInfo lMethod = lList[i].GetType().GetMethod(aName, BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
            if (lMethod != null)
            {
                lMethod.Invoke(lList[i], null);
            }
        }
    }
}
