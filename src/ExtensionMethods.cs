using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Helpers for transforms and for collecting components from direct children.
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// Resets the transform.  Basically just zeroes everything
    /// </summary>
    public static void ResetTransform(this Transform tr)
    {
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        // A scale of one, not zero, keeps the object visible.
        tr.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Find all the item (items) inside a group od elements
    /// This method is used to override in the initial stages
    /// The items' index must be consisten in the initial stages
    /// </summary>
    /// <typeparam name="TFind">Element to find</typeparam>
    /// <typeparam name="TOut">Element to return</typeparam>
    /// <param name="go">Root node</param>
    /// <param name="listToAdd"></param>
    /// <returns>If list is assigned, return null, else return 1 element</returns>
    public static TOut GetAllItems<TFind, TOut>(this GameObject go, List<TOut> listToAdd = null)
    where TFind : Component where TOut : Component
    {
        TFind component = null;

        // Only direct children are scanned. Grandchildren are not searched.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            component = go.transform.GetChild(i).GetComponent<TFind>();
            if (component != null)
            {
                // With a list supplied, every match is appended and the method then returns null.
                // Without one, the first match is returned.
                if (listToAdd != null)
                {
                    // TOut is read from the same GameObject as TFind. If it is absent, null is
                    // added to the list.
                    listToAdd.Add(component.GetComponent<TOut>());
                }
                else
                {
                    return component.GetComponent<TOut>();
                }
            }
        }

        return null;
    }
}
