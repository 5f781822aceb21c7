/*
 * Extension returning component T of the first direct child with a matching tag, or null;
 * grandchildren are not searched.
 */
using UnityEngine;

public static class _methods 
{
    /// <summary>
    /// 找到子物体中tag相符的部分。
    /// </summary>
    public static T FindComponentInChildWithTag<T>(this Transform parent, string tag)
        where T : Component
    {
        foreach (Transform t in parent)
        {
            if (t.tag == tag)
            {
                return t.GetComponent<T>();
            }
        }
        return null;
    }


}
