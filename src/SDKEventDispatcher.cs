/*
 * Keeps a list of callbacks for each ushort event code on one shared instance. Callers register
 * handlers, and Dispatch calls every non-null handler for a code in registration order, passing
 * one optional object.
 */
using System.Collections.Generic;


public class SDKEventDispatcher : Singleton<SDKEventDispatcher>
{
    public delegate void OnActionHandle(object obj = null);

    public Dictionary<ushort, List<OnActionHandle>> dic = new Dictionary<ushort, List<OnActionHandle>>();

    
    /// <summary>
    /// The same handler may be added twice and is then called twice per dispatch.
    /// </summary>
    public void AddEventListener(ushort ProtoCode, OnActionHandle handle)
    {
        if (dic.ContainsKey(ProtoCode))
        {
            dic[ProtoCode].Add(handle);
        }
        else
        {
            List<OnActionHandle> list = new List<OnActionHandle>();
            list.Add(handle);
            dic[ProtoCode] = list;
        }
    }

    public void RemoveEventListener(ushort ProtoCode, OnActionHandle handle)
    {
        if (dic.ContainsKey(ProtoCode))
        {
            List<OnActionHandle> list = dic[ProtoCode];
            // Removes one occurrence only; the key is dropped once its list is empty.
            list.Remove(handle);
            if (list.Count == 0)
            {
                dic.Remove(ProtoCode);
            }
        }

    }

    public void Dispatch(ushort ProtoCode, object obj = null)
    {
        if (dic.ContainsKey(ProtoCode))
        {
            List<OnActionHandle> list = dic[ProtoCode];
            if (list!=null && list.Count>0)
            {
                // A copy, so a listener that removes itself does not make the next one be skipped.
                list = new List<OnActionHandle>(list);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null)
                    {
                        list[i](obj);
                    }
                }
            }
        }
    }

    public int GetListHandleCount(ushort ProtoCode)
    {
        // Throws KeyNotFoundException for a code with no listeners, including one whose last
        // listener was removed.
        return dic[ProtoCode].Count;
    }

}
